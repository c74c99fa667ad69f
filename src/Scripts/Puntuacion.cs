/*
 * Results screen logic. In the Resultado scene it scores the remaining time, coins and difficulty,
 * and compares the result with a best score saved in PlayerPrefs. Restart and menu reset the
 * static counters before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Puntuacion : MonoBehaviour
{
    public Text puntuacionTxt;
    public Text tiempoTxt;
    private int recordScore;
    static MenuInicio.Dificultad dificultadActual;

    // Start is called before the first frame update
    void Start()
    {
        dificultadActual = MenuInicio.dificultadActual;
        if (SceneManager.GetActiveScene().name == "Resultado"){
            LoadRecord();
            mostrarMensajeTiempo();
            UpdateRecordText();
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void mostrarMensajeTiempo()
    {
        
        // Remaining seconds plus 100 per coin, times the difficulty factor, then truncated. For
        // example, 50.7 s and 3 coins on medium give (50.7 + 300) * 1.5 = 526.
        int puntuacionFinal = (int)((AbrirPuerta.tiempoFinal + (RecogerMonedas.monedas * 100)) * MenuInicio.multiplicador);
        tiempoTxt.text = "Tu puntuación: " + puntuacionFinal;
        UpdateScore(puntuacionFinal);
    }

    public void UpdateScore(int newScore)
    {
        if (newScore > recordScore)
        {
            recordScore = newScore;
            SaveRecord();
            UpdateRecordText();
        }
    }

    void SaveRecord()
    {
        // Guardar el récord en PlayerPrefs
        PlayerPrefs.SetInt("Record", recordScore);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// GetInt returns 0 when nothing is saved yet, so the first score above zero becomes the
    /// record.
    /// </summary>
    void LoadRecord()
    {
        // Cargar el récord desde PlayerPrefs
        recordScore = PlayerPrefs.GetInt("Record");
        Debug.Log(recordScore);

    }

    void UpdateRecordText()
    {
        puntuacionTxt.text = "Record: " + recordScore;
    }


    public void restart()
    {
        // Reapplies the difficulty captured in Start, the one the results scene was reached with.
        MenuInicio.establecerDificultad(dificultadActual);
        RecogerPergamino.reiniciarPergaminos();
        RecogerMonedas.reiniciarMonedas();
        PerderVida.reiniciar();
        SceneManager.LoadScene("PrimerNivel");
    }

    public void menu()
    {
        
        RecogerPergamino.reiniciarPergaminos();
        RecogerMonedas.reiniciarMonedas();
        PerderVida.reiniciar();
        SceneManager.LoadScene("Inicio");
    }
}
