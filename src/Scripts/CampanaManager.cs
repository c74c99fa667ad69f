/*
 * A bell checkpoint. When the player enters its trigger it refills the life display and the
 * current life to the starting value, and plays the bell animation and sound. It also stores its
 * own position in static coordinates that PerderVida uses as the respawn point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CampanaManager : MonoBehaviour
{
    public Animator anim;
    public static float coordenadaX = -10f;
    public static float coordenadaY = -2f;
    public List<Image> vidas = new List<Image>();
    public List<Image> contenedores = new List<Image>();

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

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            rellenarVida();
            anim.SetBool("tocaCampana", true);
            StartCoroutine(EsperarSegundos(2f));
            audioSource.clip = audioClip;
            audioSource.Play();
            coordenadaX = this.gameObject.transform.position.x;
            coordenadaY = this.gameObject.transform.position.y;
        }
    }

    private void rellenarVida()
    {
        foreach(var vida in vidas)
        {
            vida.enabled = true;
        }

        foreach (var contenedor in contenedores)
        {
            contenedor.enabled = true;
        }
        // Hides the slots above the starting life, so both lists need at least vidasMaximas + 1
        // entries. For example, vidaInicial 2 and vidasMaximas 4 hide indices 3 and 4.
        for (int i = PerderVida.vidaInicial + 1; i <= PerderVida.vidasMaximas; i++)
        {
            contenedores[i].enabled = false;
            vidas[i].enabled = false;
        }
        
        PerderVida.vidaActual = PerderVida.vidaInicial;
    }

    IEnumerator EsperarSegundos(float segundos)
    {
        // Clears the animator flag two seconds later, so the ring plays once per touch.
        yield return new WaitForSeconds(segundos);
        anim.SetBool("tocaCampana",false);
    }
}
