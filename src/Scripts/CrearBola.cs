/*
 * Spends one unit of ammo to spawn a projectile prefab at the bola transform when E is pressed and
 * ammo remains. The ammo count is static, reset to zero on Start and raised by coin pickups.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrearBola : MonoBehaviour
{
    public Transform bola;
    public GameObject lanzamientoBola;
    public static int municion;
    public Text balas;
    public AudioClip audioClip;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        municion = 0;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        dispararBola();
    }

   public void dispararBola()
    {
        // Refreshed every frame so ammo gained from coins shows without a separate callback.
        balas.text = municion.ToString();
        if(Input.GetKeyDown(KeyCode.E) && municion > 0)
        {
            municion--;
            audioSource.clip = audioClip;
            audioSource.Play();
            Instantiate(lanzamientoBola, bola.position, bola.rotation);
        }
    }
}
