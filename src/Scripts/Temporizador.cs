using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Temporizador : MonoBehaviour
{
   /// <summary>
   /// Not const: choosing a difficulty overwrites it with 260, 180 or 100.
   /// </summary>
   public static int TIEMPO_NORMAL = 100;
    public Text textoTiempo;
    public static float tiempo;


    // Start is called before the first frame update
    void Start()
    {
        // Static, so it is reset on every level load.
        tiempo = TIEMPO_NORMAL;
    }

    // Update is called once per frame
    void Update()
    {
        cambiarTexto();
        if (comprobarTiempoTerminado()) {
            SceneManager.LoadScene("NivelFinalizado");
        }
    }

    void cambiarTexto()
    {
        // Time.deltaTime is 0 while the game is paused.
        tiempo -= Time.deltaTime;
        textoTiempo.text = ((int)tiempo).ToString() + "s";
    }

    public static bool comprobarTiempoTerminado()
    {
        return tiempo <= 0;
    }
}
