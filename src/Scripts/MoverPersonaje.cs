/*
 * Player controller. Each frame, unless control is suspended, it reads the horizontal axis and
 * applies walking, jumping and wall sliding, then restores the single jump when grounded or
 * sliding. Ground and wall checks are physics overlaps at the pie and costado transforms. Other
 * scripts call rebote and retroceso and set pierdeControl to block input briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoverPersonaje : MonoBehaviour
{
    Rigidbody2D rb2D;
    float velocidad = 5;
    float fuerzaSalto = 200;
    [SerializeField]
    float fuerzaSaltoParedX = 200;
    [SerializeField]
    float fuerzaSaltoParedY = 400;
    [SerializeField]
    float tiempoSaltoPared = 0.2f;
    Vector2 velocidadRetroceso = new Vector2(5,5);

    float xMinima = -10.13f;

    float localScaleX;
    float localScaleY;

    [SerializeField]
    private bool saltandoDePared = false;

    [SerializeField]
    private float velocidadRebote;

    public Transform pie;
    public Transform costado;
    public float radioPie = 0.04f;
    public LayerMask suelo;
    public LayerMask pared;
    public Vector3 anchoPersonaje;
    public int numeroSaltos = 1;
    public bool tocaSuelo = false;
    public bool pierdeControl = false;
    public bool deslizando = false;
    float velocidadDeslizar;

    Animator anim;

    [SerializeField]
    private ParticleSystem particulas;

   
    // Start is called before the first frame update

    void Start()
    {
        // Start overrides the inspector values. The player spawns at (-10, -2), matching the
        // bell's default respawn, and the wall-jump forces become 150 and 300.
        transform.position = new Vector2(-10, -2);
        fuerzaSaltoParedX = 150;
        fuerzaSaltoParedY = 300;

        rb2D = GetComponent<Rigidbody2D>();
        suelo = LayerMask.GetMask("suelo");
        pared = LayerMask.GetMask("pared");
        pie = GameObject.Find("pie").GetComponent<Transform>();
        localScaleX = transform.localScale.x;
        localScaleY = transform.localScale.y;
        rb2D.freezeRotation = true;
        anim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        float sentido = Input.GetAxis("Horizontal");
        // While pierdeControl is true no input is read and the jump is not refilled, so knockback
        // and wall-jump impulses play out unchanged.
        if (!pierdeControl)
        {
            listenerAvance(sentido);
            listenerSalto(sentido);
            listenerDeslizamiento(sentido);

            if (estaEnElSuelo() || deslizando)
            {

                numeroSaltos = 1;
            }
        }
        

    }

    void listenerAvance(float sentido)
    {
        if (!saltandoDePared)
        {
            rb2D.velocity = new Vector3(sentido * velocidad, rb2D.velocity.y, 0);
        }
        

        if(sentido < 0)
        {
            transform.localScale = new Vector3(-localScaleX, localScaleY, 0);
            anim.SetBool("andando", true);
        }
        else if(sentido > 0)
        {
            transform.localScale = new Vector3(localScaleX, localScaleY, 0);
            anim.SetBool("andando", true);
        } else
        {
            anim.SetBool("andando", false);
        }

        // At or left of xMinima, both velocity components are zeroed, which stops the player at
        // the left edge. Every other case recomputes the same walking velocity.
        if (sentido < 0)
        {
            if (transform.position.x > xMinima)
            {
                rb2D.velocity = new Vector3(sentido * velocidad, rb2D.velocity.y, 0);

            }
            else
            {
                rb2D.velocity = new Vector2(0, 0);
            }
        }
        else
        {
            rb2D.velocity = new Vector3(sentido * velocidad, rb2D.velocity.y, 0);
        }
    }

    void listenerSalto(float sentido)
    {
        // numeroSaltos is reset to 1 on any grounded or sliding frame, so this branch spends the
        // only jump and there is no double jump.
        if (Input.GetKeyDown(KeyCode.Space) && numeroSaltos > 0 && !deslizando)
        {
            rb2D.AddForce(new Vector2(0, fuerzaSalto));
            numeroSaltos--;
        }else if (Input.GetKeyDown(KeyCode.Space) && numeroSaltos > 0 && deslizando)
        {
            deslizando = false;
            anim.SetBool("deslizando", false);
            // The wall jump pushes against the held direction. Holding right (sentido 1) gives
            // force (-150, 300). It doesn't spend numeroSaltos.
            rb2D.AddForce(new Vector2(fuerzaSaltoParedX * -sentido, fuerzaSaltoParedY));
            StartCoroutine(CambioSaltoPared());

        }
    }


    IEnumerator CambioSaltoPared()
    {
        pierdeControl = true;
        yield return new WaitForSeconds(tiempoSaltoPared);
        pierdeControl = false;
    }

    void listenerDeslizamiento(float sentido)
    {
        // Sliding needs the player airborne, touching a wall and pressing a direction, and
        // releasing the key ends it. The vertical speed is scaled by 0.8 each frame, which slows
        // the fall.
        if (!estaEnElSuelo() && estaEnPared() && sentido != 0)
        {
            deslizando = true;
            anim.SetBool("deslizando", true);
            rb2D.velocity = new Vector2(sentido * velocidadDeslizar, rb2D.velocity.y * 0.8f);
        }
        else
        {
            deslizando = false;
            anim.SetBool("deslizando", false);
        }

        // While sliding, the sprite faces away from the wall, opposite to the walking flip.
        if (sentido < 0 && deslizando)
        {
            particulas.Play();
            transform.localScale = new Vector3(localScaleX, localScaleY, 0);
            
        }else if (sentido > 0 && deslizando)
        {
            particulas.Play();
            transform.localScale = new Vector3(-localScaleX, localScaleY, 0);
           
        }
    }

    void listenerAnimaciones(float sentido)
    {
        if(sentido == 0) { anim.SetBool("andando", false); }
        else { anim.SetBool("andando", true); }
    }

    public bool estaEnElSuelo()
    {
        // The overlap returns a collider or null, which converts to true only when something on
        // the suelo layer lies within radioPie of the foot.
        return Physics2D.OverlapCircle(pie.position,radioPie, suelo);
    }

    public bool estaEnPared()
    {
        return Physics2D.OverlapBox(costado.position, anchoPersonaje, 0, pared);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        Gizmos.DrawWireCube(costado.position, anchoPersonaje);
    }

    public void rebote()
    {
        rb2D.velocity = new Vector2(rb2D.velocity.x, velocidadRebote);
    }

    public void retroceso(Vector2 golpe)
    {
        // Knockback negates the hit normal's X. For example, a normal of (1, 0) gives a velocity
        // of (-5, 5).
        rb2D.velocity = new Vector2(-velocidadRetroceso.x * golpe.x, velocidadRetroceso.y);
    }

}
