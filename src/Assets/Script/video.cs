using UnityEngine;
using UnityEngine.SceneManagement;

public class video : MonoBehaviour
{
    public static bool saltar;
    // Start is called before the first frame update
    void Start()
    {
        // Static, so reset on every start.
        saltar = false;
        Invoke("cambioEscena",49);
    }

    void cambioEscena()
    {
        if(!saltar)
            SceneManager.LoadScene("PrimerNivel");
    }
    void listenerSkip() {
        if (Input.anyKeyDown) {
            cambioEscena();
            // Set after the load so the pending Invoke skips a second load.
            saltar = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        listenerSkip();
    }
}
