using UnityEngine;
using UnityEngine.SceneManagement;
public class Salir : MonoBehaviour{//Permite salir del juego cuando se pulsa el botón de salir de la ayuda
    /// <summary>
    /// Hooked to the exit button shown during the help; it closes the application.
    /// </summary>
    public void Chao(){
        Application.Quit();
    }
}
