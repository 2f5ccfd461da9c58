using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Boton : MonoBehaviour{
    private Vector3 posicionInicial;
    public GameObject player;
    public GameObject boton;
    public GameObject botonSalida;
    public void Ayuda(){//Si se toca el botoón, el jugador pasa a estar quieto y aparece el botón de salida
        posicionInicial = transform.position;
        StartCoroutine(MostrarAyuda());

    }
    /// <summary>
    /// Moves this object to a fixed spot for 6 seconds, then restores the position captured in
    /// Ayuda; a second press during the wait overwrites that saved position with the moved one.
    /// </summary>
    IEnumerator MostrarAyuda(){
        botonSalida.SetActive(true);
        boton.SetActive(false);
        gameObject.transform.position=new Vector3(63f,74.9f,-12f);//Se mueve al jugador ya que por defecto si tocaba (solo una frame) el botón salía por la puerta
        yield return new WaitForSeconds(6f);
        boton.SetActive(true); //Vuelve a aparecer el botón
        botonSalida.SetActive(false);
        gameObject.transform.position=posicionInicial;

    }
}
