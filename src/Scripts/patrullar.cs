/*
 * Ground enemy that walks at vel units per second, reversing and mirroring its scale each time it
 * leaves a plataforma-tagged trigger. A stomp from above bounces the player, untags the enemy, and
 * plays its sound and death trigger.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class patrullar : MonoBehaviour
{
    Rigidbody2D rb;
    public float vel;
    Animator anim;
    public AudioClip audioClip;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the horizontal speed is forced, so gravity still sets the vertical part.
        rb.velocity = new Vector2(vel,rb.velocity.y);
    }

    /// <summary>
    /// Turning happens on exit, when its trigger stops overlapping a plataforma collider.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("plataforma"))
        {
            vel *= -1;
            this.transform.localScale = new Vector2(this.transform.localScale.x * -1, this.transform.localScale.y);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if(collision.GetContact(0).normal.y <= -0.9)
            {
                this.gameObject.tag = "Untagged";
                collision.gameObject.GetComponent<MoverPersonaje>().rebote();
                audioSource.clip = audioClip;
                audioSource.Play();
                anim.SetTrigger("Muerte");

            }
        }
    }

    public void muerteCrawlid()
    {
        Destroy(gameObject);
    }
}
