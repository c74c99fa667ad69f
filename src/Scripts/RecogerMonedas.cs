/*
 * Coin pickup. On player contact it adds one to the static coin count and one ammo for CrearBola,
 * updates the counter text and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecogerMonedas : MonoBehaviour
{
    public static int monedas;
    public Text cantidadMonedas;

    public AudioClip audioClip;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            this.gameObject.tag = "Untagged";
            monedas++;
            CrearBola.municion++;
            cantidadMonedas.text = monedas + " X";
            // Collider and renderer go off at once so the coin can't be counted twice. The object
            // lives 0.2 s longer so its own sound can play.
            this.gameObject.GetComponent<Collider2D>().enabled = false;
            this.gameObject.GetComponent<Renderer>().enabled = false;
            audioSource.clip = audioClip;
            audioSource.Play();
            

            Destroy(gameObject,0.2f);
        }
    }

    public static void reiniciarMonedas()
    {
        monedas = 0;
    }
}
