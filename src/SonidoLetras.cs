/*
 * Plays the letra clip through this object's AudioSource whenever something collides with it.
 */
using UnityEngine;

public class SonidoLetras : MonoBehaviour{
    public AudioClip letra;
    private AudioSource fuenteAudio;
    void Start(){
        fuenteAudio=GetComponent<AudioSource>();
        // The clip is set once here; collisions only call Play.
        fuenteAudio.clip=letra;
    }

    void Update(){
        
    }

    void OnCollisionEnter(Collision objeto){
        fuenteAudio.Play();
    }
}
