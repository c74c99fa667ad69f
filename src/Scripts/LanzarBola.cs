/*
 * Drives a fired projectile. On Start it finds the Player-tagged object and moves horizontally at
 * a constant speed toward where the player faces, mirroring its sprite to match. On any collision
 * it plays the hit enemy's sound and death trigger, then removes itself.
 */
using UnityEngine;

public class LanzarBola : MonoBehaviour
{
    Rigidbody2D bolaCirculo;
    public Transform transPersonaje;
    public GameObject personaje;
    float velocidad = 7f;
    float tiempoActiva = 2f;
    float localScaleX;
    float localScaleY;
    Animator anim;
    public AudioClip audioClip;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        localScaleX = transform.localScale.x;
        localScaleY = transform.localScale.y;
        bolaCirculo = GetComponent<Rigidbody2D>();
        personaje = GameObject.FindGameObjectWithTag("Player");
        transPersonaje = personaje.transform;

        dispararBola();
    }
    private void dispararBola()
    {
        // A positive player scale means facing right, the same convention MoverPersonaje uses when
        // flipping.
        if (transPersonaje.localScale.x > 0)
        {
            bolaCirculo.velocity = new Vector2(velocidad, 0f);
            transform.localScale = new Vector3(localScaleX, localScaleY, 0);
        }
        else
        {
            bolaCirculo.velocity = new Vector2(-velocidad, 0f);
            transform.localScale = new Vector3(-localScaleX, localScaleY, 0);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.layer == LayerMask.NameToLayer("Enemigo"))
        {
            anim = other.gameObject.GetComponent<Animator>();
            audioSource = other.gameObject.GetComponent<AudioSource>();
            audioSource.clip = audioClip;
            audioSource.Play();
            anim.SetTrigger("Muerte");
        }
        // Runs for every collision, so the ball also disappears against walls and floors.
        Destroy(gameObject);
    }

    private void Update()
    {
        // Limits the ball's life to about two seconds after its first frame when it hits nothing.
        Destroy(gameObject, tiempoActiva);
    }


}
