using UnityEngine;

public class RotacionLetras : MonoBehaviour{

    void Update(){//constante para todas las frames
        // Multiplying by deltaTime gives 45 degrees per second about y, against frame-rate
        // changes.
        transform.Rotate(new Vector3(0,-45,0) * Time.deltaTime);
    }
}
