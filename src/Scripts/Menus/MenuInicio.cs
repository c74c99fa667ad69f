using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuInicio : MonoBehaviour
{
    public GameObject menu;
    public GameObject settings;
    public GameObject elegirDificultad;

    /// <summary>
    /// Read by PerderVida to choose the starting lives.
    /// </summary>
    public enum Dificultad { Facil, Media, Dificil }

    // Establecer una dificultad por defecto
    public static Dificultad dificultadActual = Dificultad.Media;

    /// <summary>
    /// Score multiplier applied in Puntuacion. Each difficulty button sets it.
    /// </summary>
    public static float multiplicador = 0;
    // Start is called before the first frame update
    void Start()
    {
        mostrarMenuInicio();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Exactly one of the three panels is visible at a time.
    /// </summary>
    public void mostrarMenuInicio()
    {
        menu.SetActive(true);
        settings.SetActive(false);
        elegirDificultad.SetActive(false);
    }

    public void mostrarSettings()
    {
        menu.SetActive(false);
        settings.SetActive(true);
        elegirDificultad.SetActive(false);
    }

    public void mostrarElegirDificultad()
    {
        menu.SetActive(false);
        settings.SetActive(false);
        elegirDificultad.SetActive(true);
    }
    public void salir()
    {
        Application.Quit();
    }

    /// <summary>
    /// Each difficulty sets three things together: the enum that decides lives, the score
    /// multiplier and the timer length. It then opens the tutorial.
    /// </summary>
    public void seleccionarDificultadFacil()
    {
        // Lógica para la dificultad fácil
        establecerDificultad(Dificultad.Facil);
        multiplicador = 0.5f;
        // Easy gives the longest time limit but the lowest score weight.
        Temporizador.TIEMPO_NORMAL = 260;
        SceneManager.LoadScene("Tutorial");
    }

    public void seleccionarDificultadMedia()
    {
        // Lógica para la dificultad media
        MenuInicio.establecerDificultad(MenuInicio.Dificultad.Media);
        multiplicador = 1.5f;
        Temporizador.TIEMPO_NORMAL = 180;
        SceneManager.LoadScene("Tutorial");
    }

    public void seleccionarDificultadDificil()
    {
        // Lógica para la dificultad difícil
        MenuInicio.establecerDificultad(MenuInicio.Dificultad.Dificil);
        // Hard triples the score in exchange for the shortest time limit.
        multiplicador = 3f;
        Temporizador.TIEMPO_NORMAL = 100;
        SceneManager.LoadScene("Tutorial");
    }

    public static void establecerDificultad(Dificultad nuevaDificultad)
    {
        // Establecer la dificultad actual según la selección del jugador
        dificultadActual = nuevaDificultad;

    }
 
}
