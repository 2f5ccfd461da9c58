using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Player : MonoBehaviour{
    private Rigidbody rb;
    public GameObject boton;
    private bool grounded;
    private Collider[] groundCollisions;
    public LayerMask groundLayer;
    public Transform groundCheck;
    [HideInInspector]
    public bool facingRight = true;
    [HideInInspector]
    public bool jump = true;
    public float moveAcceleration = 100f;
    public float maxSpeed = 5f;
    private float groundCheckRadius = 0.3f;
    public float jumpAcceleration = 450f;
    public int count;
    private int countU;
    public Text countText;
    public GameObject winText;
    private Text texto;
    public Quaternion rotar = Quaternion.identity;
    public float maxJump=15.3f;
    public AudioClip letra;
    public AudioClip victory;
    private AudioSource fuenteAudio;
    string A=string.Empty;
    string E=string.Empty;
    string I=string.Empty;
    string O=string.Empty;
    string U=string.Empty;
    void Awake(){
        rb = GetComponent<Rigidbody>();
        fuenteAudio=GetComponent<AudioSource>();
    }
    void Update(){
        // Uses the grounded value from the previous frame; the sphere check below then recomputes
        // it.
        if(Input.GetButtonDown("Jump") && grounded){
            grounded = false;
            // The force is scaled by mass, so the jump does not depend on the Rigidbody mass.
            rb.AddForce(new Vector3(0, rb.mass * jumpAcceleration, 0));
        }
        groundCollisions = Physics.OverlapSphere(groundCheck.position, groundCheckRadius, groundLayer);
        if (groundCollisions.Length > 0){
            grounded = true;
        }else{
            grounded = false;
        }
        // Movement is only along the z axis; left takes priority when both arrows are held.
        if(Input.GetKey(KeyCode.LeftArrow)){
            if (facingRight){
                Flip();
            }
            rb.AddForce(new Vector3(0, 0, -rb.mass * moveAcceleration));
        }else if(Input.GetKey(KeyCode.RightArrow)){
            if (!facingRight){
                Flip();
            }
            rb.AddForce(new Vector3(0, 0, rb.mass * moveAcceleration));
        }
    }
    void Flip(){
        facingRight = !facingRight;
        // Turning 180 degrees about x reverses the facing direction.
        transform.Rotate(new Vector3(180f, 0f, 0f));
    }
    /// <summary>
    /// The speed clamp runs after Update has added its forces; each z clamp also sets x to zero,
    /// and the jump clamp keeps the z speed.
    /// </summary>
    void LateUpdate(){
        //Controla la velocidad del personaje
            if (rb.velocity.z > maxSpeed){
                rb.velocity = new Vector3(0, rb.velocity.y, maxSpeed);
            }else if(rb.velocity.z < -maxSpeed){
                rb.velocity = new Vector3(0, rb.velocity.y, -maxSpeed);
            }
        //Controla la velocidad de salto del personaje
            // Only upward speed is capped; falling speed is left as it is.
            if (rb.velocity.y > maxJump){
                rb.velocity = new Vector3(rb.velocity.x, maxJump, rb.velocity.z);
            }
    }
    void OnTriggerEnter(Collider other){//Sireve para averiguar cuando el personaje roza un objeto con la iqueta pickup
        if(other.gameObject.CompareTag("A")){//Letras en el suelo que se recogen
            other.gameObject.SetActive(false);
            A="A";
            count=count+1;
            if(count<5){//Si hay menos de 5 letras pone el sonido de recoger letra
                fuenteAudio.clip=letra;
                fuenteAudio.Play();
            }else{//si se tienen las 5 letras se oye un sonido de victoria
                fuenteAudio.clip=victory;
                fuenteAudio.Play();
            }
            SetCountText();
        }
        if(other.gameObject.CompareTag("E")){
            other.gameObject.SetActive(false);
            E="E";
            count=count+1;
            if(count<5){
                fuenteAudio.clip=letra;
                fuenteAudio.Play();
            }else{
                fuenteAudio.clip=victory;
                fuenteAudio.Play();
            }
            SetCountText();
        }
        if(other.gameObject.CompareTag("I")){
            other.gameObject.SetActive(false);
            I="I";
            count=count+1;
                if(count<5){
                fuenteAudio.clip=letra;
                fuenteAudio.Play();
            }else{
                fuenteAudio.clip=victory;
                fuenteAudio.Play();
            }
            SetCountText();
        }
        if(other.gameObject.CompareTag("O")){
            other.gameObject.SetActive(false);
            O="O";
            count=count+1;
            if(count<5){
                fuenteAudio.clip=letra;
                fuenteAudio.Play();
            }else{
                fuenteAudio.clip=victory;
                fuenteAudio.Play();
            }
            SetCountText();
        }
        // A U collected a second time sets the text again but does not raise count.
        if(other.gameObject.CompareTag("U")){//esta ifa se hace 2 veces, por eso está la cuenta de U
            other.gameObject.SetActive(false);
            U="U";
            // Only the first U trigger counts, so count cannot pass 5 because of U.
            if(countU==0){
                count=count+1;
                if(count<5){
                    fuenteAudio.clip=letra;
                    fuenteAudio.Play();
                }else{
                    fuenteAudio.clip=victory;
                    fuenteAudio.Play();
                }
            }
            SetCountText();
            countU=countU+1;
        }

        // These pickups are only hidden and do not change the tally.
        if(other.gameObject.CompareTag("Pick Up")){
            other.gameObject.SetActive(false); //al estar en el suelo no se recoge la letras ya que no se actualiza como tal el count
        }
        
    }
    void SetCountText(){//Pone el número de puntuación en el panel
        countText.text = "LETRAS: " + A + " "+ E + " "+ I + " "+ O + " "+ U;
        // The ending starts whenever count is 5, so a second U trigger after the last letter
        // starts it again.
        if(count==5){//Comienza el final únicamente si count es 5
            StartCoroutine(final());
        }
    }

    IEnumerator final(){
        boton.SetActive(false);//Desaparece el botón de ayuda
        winText.SetActive(true);//Aparece el texto de final
        rb.velocity=new Vector3(0f,0f,0f); //Se para al jugador
        // The rotation is applied before the freeze so the player finishes facing this direction.
        rotar.eulerAngles=new Vector3(0f,140f,90f);//Rota a la persona para que mire a la máquina
        rb.rotation=rotar;//Aplica la rotación
        yield return new WaitForSeconds(0.3f);//Rota la persona 0.3 segundos antes de congelarla
        // FreezeAll stops both position and rotation, so the player stays still until the game
        // quits.
        rb.constraints=RigidbodyConstraints.FreezeAll;//Se congelan la posición y la rotación
        yield return new WaitForSeconds(0.5f);//Espera 0.5 segundos
        yield return new WaitForSeconds(6.0f); //En 6 segundos se cierra el juego, mientras se oye el sonido final
        // Application.Quit has no effect in the editor; the game closes about 6.8 seconds after
        // the last letter.
        Application.Quit();
    }

}
