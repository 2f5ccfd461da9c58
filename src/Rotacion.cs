using UnityEngine;

public class Rotacion : MonoBehaviour{

    // Update is called once per frame
    void Update(){//rotación del mapa circular, constante para todas las frames
        // Multiplying by deltaTime gives 45 degrees per second whatever the frame rate.
        transform.Rotate(new Vector3(0,0,45) * Time.deltaTime);
    }
}
