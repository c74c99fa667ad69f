/*
 * Toggles a pause menu with Escape, freezing game time by setting the time scale to zero. Its menu
 * and quit actions restore normal time first. Returning to the menu also resets the static scroll,
 * coin and life counters before loading the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPausa : MonoBehaviour
{

    public GameObject menuPausa;
    private bool esPausado;
    // Start is called before the first frame update
    void Start()
    {
        menuPausa.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (esPausado)
            {
                Reanudar();
            }
            else
            {
                
                Pausar();
            }
        }
    }

    public void Pausar()
    {
        menuPausa.SetActive(true);
        // A zero time scale halts physics and the delta-time countdown, while key input still
        // reaches Update so Escape can resume.
        Time.timeScale = 0f;
        esPausado = true;
    }

    public void Reanudar()
    {
        menuPausa.SetActive(false);
        Time.timeScale = 1f;
        esPausado = false;
    }

    public void Menu()
    {
        menuPausa.SetActive(false);
        // The time scale carries across scene loads, so it is restored here or the start scene
        // would open frozen.
        Time.timeScale = 1f;
        esPausado = false;

        RecogerPergamino.reiniciarPergaminos();
        RecogerMonedas.reiniciarMonedas();
        PerderVida.reiniciar();
        SceneManager.LoadScene("Inicio");

        
    }

    public void Salir()
    {
        menuPausa.SetActive(false);
        Time.timeScale = 1f;
        esPausado = false;
        Application.Quit();
    }
}
