using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Musica : MonoBehaviour
{
    public AudioMixer audioMixer;
    private bool muted = true;
    public AudioSource audioSource;
    public Sprite sonidoImagen;
    public Sprite muteImagen;
    public Button btn;

    public void ControlMusica (float sliderMusica)
    {
        audioMixer.SetFloat("Volumen", Mathf.Log10(sliderMusica) * 20);
    }

    public void AlternarMuteo()
    {
        if (muted)
        {
            muted = false;
            audioSource.mute = true;
            btn.image.sprite = muteImagen;
        }else
        {
            muted = true;
            audioSource.mute = false;
            btn.image.sprite = sonidoImagen;
        }
    }
}
