using UnityEngine;

public class FondoScript : MonoBehaviour
{
   public Transform personaje;
    public float limiteInferior = -5f;
    private float limiteSuperior = 12f;

    private Vector3 posicionFondo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            posicionFondo = transform.position;
       
        
            // Subtracting -3 on z places the background three units beyond the player.
            posicionFondo = personaje.position - new Vector3(0f, 0f, -3f);
       
        // Vertical follow is clamped to -5..12, so the background stops at the level's vertical
        // limits.
        posicionFondo.y = Mathf.Clamp(personaje.transform.position.y, limiteInferior, limiteSuperior);
        transform.position = posicionFondo;
    }
}
