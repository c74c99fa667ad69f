/*
 * Scroll pickup. On player contact it raises the static count that AbrirPuerta needs at five and
 * updates the counter text. It then hides itself and its particle effect and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecogerPergamino : MonoBehaviour
{
    public static int pergaminos;
    public Text cantidadPergaminos;

    public AudioClip audioClip;
    AudioSource audioSource;

    public ParticleSystem particula;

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
            pergaminos++;
            cantidadPergaminos.text = pergaminos + " X";
            this.gameObject.GetComponent<Collider2D>().enabled = false;
            this.gameObject.GetComponent<Renderer>().enabled = false;
            particula.GetComponent<Renderer>().enabled = false;
            audioSource.clip = audioClip;
            audioSource.Play();

            // Kept alive 0.8 s so the sound on this object can finish, while the disabled collider
            // prevents a second count.
            Destroy(gameObject, 0.8f);
        }
    }

    public static void reiniciarPergaminos()
    {
        pergaminos=0;
    }
}
