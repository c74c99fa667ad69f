/*
 * Opens the level exit once five or more scrolls are collected: each frame it mirrors the door
 * sprite to show it open, and a player touching it then saves the timer's remaining time and loads
 * the results scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AbrirPuerta : MonoBehaviour
{

    private bool abrir;
    public static float tiempoFinal;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        abrirPuerta();
    }

    private void abrirPuerta()
    {
        if(RecogerPergamino.pergaminos >= 5 && !abrir)
        {     
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && RecogerPergamino.pergaminos >= 5)
        {
            tiempoFinal = Temporizador.tiempo;
            SceneManager.LoadScene("Resultado");
        }
    }
}
