using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasJuego
{
    [Fact]
    public void J9_ElTemporizadorCuentaYTerminaElNivel()
    {
        SceneManager.LoadScene("PrimerNivel");
        Engine.EndFrame();
        scr.TIEMPO_NORMAL = 100;
        var temporizador = new GameObject("Temporizador").AddComponent<scr>();
        temporizador.textoTiempo = new GameObject("Tiempo").AddComponent<Text>();
        Engine.Frame();
        Assert.Equal("99s", temporizador.textoTiempo.text);
        for (int i = 0; i < 5000; i++)
        {
            Engine.Frame();
        }
        Assert.Equal("NivelFinalizado", SceneManager.GetActiveScene().name);
    }
}
