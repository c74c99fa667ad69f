/*
 * Tracks the player's lives in static fields shared with the bell checkpoint and menus, mirrored
 * by two lists of UI images. A damage-tagged contact knocks the player back, suspends control
 * briefly and removes one life, ending the level when the count drops below zero. A Muerte-tagged
 * hazard does the same and otherwise respawns the player at the last bell position.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PerderVida : MonoBehaviour
{
    public static int vidasMaximas = 4;
    public static int vidaInicial = 2;
    public static int vidaActual = 0;
    public List<Image> vidas = new List<Image>();
    public List<Image> contenedores = new List<Image>();


    private MoverPersonaje movimiento;
    private float tiempoPerdidaControl = 0.5f;

    public AudioClip audioClip;
    AudioSource audioSource;
    Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        inicializarVida();
        movimiento = GetComponent<MoverPersonaje>();
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    public void recibirDaño(Vector2 golpe)
    {
        anim.SetTrigger("Golpe");
        audioSource.clip = audioClip;
        audioSource.Play();
        StartCoroutine(perderControl());
        movimiento.retroceso(golpe);
    }

    /// <summary>
    /// Blocks MoverPersonaje input for half a second. The flag is set before retroceso runs, so
    /// walking doesn't overwrite the knockback velocity.
    /// </summary>
    IEnumerator perderControl()
    {
        movimiento.pierdeControl = true;
        yield return new WaitForSeconds(tiempoPerdidaControl);
        movimiento.pierdeControl = false;
    }

    
    public void inicializarVida()
    {

        // Inicializar vida en función de la dificultad actual
        if (MenuInicio.dificultadActual == MenuInicio.Dificultad.Facil)
        {
            // Easy starts at 4, medium at 2 and hard at 0. vidaActual is also an index into vidas,
            // so 0 still shows one heart.
            vidaInicial = 4;
            vidaActual = vidaInicial;
        }
        else if (MenuInicio.dificultadActual == MenuInicio.Dificultad.Dificil)
        {
            vidaInicial = 0;
            vidaActual = vidaInicial;
        }
        else
        {
            vidaInicial = 2;
            vidaActual = vidaInicial;
        }

        // Actualizar la interfaz de usuario con la nueva cantidad de vida
        foreach (var vida in vidas)
        {
            vida.enabled = true;
        }

        foreach (var contenedor in contenedores)
        {
            contenedor.enabled = true;
        }

        for (int i = vidaInicial + 1; i <= vidasMaximas; i++)
        {
            contenedores[i].enabled = false;
            vidas[i].enabled = false;
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("damage"))
        {
            recibirDaño(collision.GetContact(0).normal);
            // vidaActual indexes the last visible heart. With 2 it hides vidas[2] and drops to 1.
            // Only after vidas[0] is hidden does it reach -1 and end the level.
            vidas[vidaActual].enabled = false;
            vidaActual--;
            if (vidaActual < 0)
            {
                SceneManager.LoadScene("NivelFinalizado");
            }
            Debug.Log("Vida-1");
        }

        if (collision.gameObject.CompareTag("Muerte"))
        {
            recibirDaño(collision.GetContact(0).normal);
            vidas[vidaActual].enabled = false;
            vidaActual--;
            revivir();
        }

        
    }

    public void revivir()
    {
        if (vidaActual < 0)
        {
            SceneManager.LoadScene("NivelFinalizado");
        }
        else
        {
            comprobarCheckPoints();
        }
        

    }


    public void comprobarCheckPoints()
    {
        // Respawns at the last bell touched, or at the static defaults (-10, -2) while no bell has
        // written them.
        transform.position = new Vector2(CampanaManager.coordenadaX, CampanaManager.coordenadaY);
    }

    public static void reiniciar()
    {
        // Resets only the count. The heart images are rebuilt when inicializarVida runs in the
        // next scene's Start.
        vidaActual = vidaInicial;
    }
}
