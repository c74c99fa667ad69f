using UnityEngine;

public class CamaraScript : MonoBehaviour
{
    public Transform personaje;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Stays one unit back on z so the player remains in view.
        transform.position = personaje.position - new Vector3(0, 0, 1f);
    }
}
