/*
 * Flying enemy that loops through the puntosVuelo waypoints at vel units per second. It advances
 * to the next waypoint once within distanciaMin and turns its sprite toward the target. A stomp
 * from above bounces the player, untags the enemy, and plays its sound and death trigger.
 */
using UnityEngine;

public class PatrullarVolando : MonoBehaviour
{
    [SerializeField]
    private float vel;

    [SerializeField]
    private Transform[] puntosVuelo;

    [SerializeField]
    private float distanciaMin;

    
    private Animator anim;
    private int siguientePaso = 0;
    private SpriteRenderer sprite;

    public AudioClip audioClip;
    AudioSource audioSource;


    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        girar();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        transform.position = Vector2.MoveTowards(transform.position, puntosVuelo[siguientePaso].position, vel*Time.deltaTime);

        // distanciaMin must be above zero: MoveTowards lands exactly on the point, at distance 0,
        // so a zero threshold would never advance.
        if(Vector2.Distance(transform.position, puntosVuelo[siguientePaso].position) < distanciaMin)
        {
            siguientePaso++;
            // Wraps to the first waypoint, so with three points the order is 0, 1, 2, 0, and so
            // on.
            if(siguientePaso >= puntosVuelo.Length)
            {
                siguientePaso = 0;
            }
            girar();
        }

    }

    void girar()
    {
        if (transform.position.x < puntosVuelo[siguientePaso].position.x)
        {
            sprite.flipX = true;
        }
        else
        {
            sprite.flipX = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (collision.GetContact(0).normal.y <= -0.9)
            {
                this.gameObject.tag = "Untagged";
                collision.gameObject.GetComponent<MoverPersonaje>().rebote();
                audioSource.clip = audioClip;
                audioSource.Play();
                anim.SetTrigger("Muerte");

            }
        }
    }
    public void muerteArmouredSquit()
    {
        Destroy(gameObject);
    }
}
