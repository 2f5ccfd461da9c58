using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class CameraControl : MonoBehaviour{
    public GameObject player;
    private Vector3 offset;
    public GameObject ini;
    public GameObject ayuda;
    // Use this for initialization
    void Start(){
        // Offset is captured once at start; the camera keeps this fixed distance from the player.
        offset = transform.position - player.transform.position;//Posiciones entre la cámara y el jugador
        StartCoroutine(inicio());
    }
    void LateUpdate(){
        // The camera follows the player while the player is on the island, below y 70; while the help
        // parks the player above it, the camera stays where it is.
        if(player.transform.position.y<70f){//si esta en la isla, la cámara sigue a la persona
            transform.position=player.transform.position+offset;
        }
 
    }
    IEnumerator inicio(){//tras 6 segundos(cuando el texto se ha borrado) muestra la ayuda
        yield return new WaitForSeconds(6.0f);
        ini.SetActive(false);
        ayuda.SetActive(true);
    }
}
