/*
 * Enemy that chases the jugador transform while it is within rangoDeVision, turning its sprite
 * toward it and toggling a follow animation. A player landing on top gets a bounce, and the enemy
 * plays a sound and its death trigger. muerteHuskHornhead removes the object.
 */
using UnityEngine;

public class PatrullaSeguimientoScript : MonoBehaviour
{
    [SerializeField]
    private Transform jugador;

    [SerializeField]
    private float rangoDeVision = 5;
    [SerializeField]
    private float velocidad = 2;
    [SerializeField]
    private SpriteRenderer sprite;

    private float distancia;
    private Animator anim;

    public AudioClip audioClip;
    AudioSource audioSource;



    // Start is called before the first frame update
    void Start()
    {
        distancia = Vector2.Distance(transform.position, jugador.position);
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        girar(distancia);
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
       
       // Recomputed each frame in a local that hides the field, which keeps only the Start value.
       float distancia = Vector2.Distance(transform.position, jugador.position);
       girar(distancia);
    }

    private void girar(float distancia)
    {
        if (distancia < rangoDeVision)
        {
            Vector2 direccion = (jugador.position - transform.position).normalized;
            // Moves velocidad units per second straight toward the player, vertical offset
            // included.
            transform.Translate(direccion * velocidad * Time.deltaTime);


            if (transform.position.x < jugador.transform.position.x)
            {
                sprite.flipX = true;
            }
            else
            {
                sprite.flipX = false;
            }
            anim.SetBool("seguir", true);
        }
        else
        {
            anim.SetBool("seguir", false);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // A normal with y at or below -0.9, pointing almost straight down, counts as a stomp
            // from above. Side contacts do nothing here.
            if (collision.GetContact(0).normal.y <= -0.9)
            {
                // Dropping the tag stops PerderVida from treating this enemy as a damage source
                // while the death animation plays.
                this.gameObject.tag = "Untagged";
                collision.gameObject.GetComponent<MoverPersonaje>().rebote();
                audioSource.clip = audioClip;
                audioSource.Play();
                anim.SetTrigger("Muerte");

            }
        }
    }

    public void muerteHuskHornhead()
    {
        Destroy(gameObject);
    }


}
