using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Backs the audio settings UI: a slider drives the mixer's exposed Volumen parameter, and a button
/// mutes one source and swaps its icon.
/// </summary>
public class Musica : MonoBehaviour
{
    public AudioMixer audioMixer;
    private bool sonando = true;
    public AudioSource audioSource;
    public Sprite sonidoImagen;
    public Sprite muteImagen;
    public Button btn;

    public void ControlMusica (float sliderMusica)
    {
        // Converts the linear slider value to decibels. A value of 1 gives 0 dB and 0.1 gives -20
        // dB.
        audioMixer.SetFloat("Volumen", Mathf.Log10(sliderMusica) * 20);
    }

    public void AlternarMuteo()
    {
        if (sonando)
        {
            sonando = false;
            audioSource.mute = true;
            btn.image.sprite = muteImagen;
        }else
        {
            sonando = true;
            audioSource.mute = false;
            btn.image.sprite = sonidoImagen;
        }
    }
}
