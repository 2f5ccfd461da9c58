using UnityEngine;

public class CambioTamaño : MonoBehaviour{
    public float Incremento=0.01f;
    public int Contador=1;
    public bool Aumento = true;

    // Update is called once per frame
    void Update(){
        if(Aumento==true){
            Contador = Contador + 1;
            // With Incremento 0.01 the scale grows by 0.01 on every fourth frame, so 10 steps on
            // the way up, from Contador 1 to 40.
            if(Contador%4==0){//Si el cotador es múltiplo de 4 aumenta el tamaño a velocidad x
                gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(Incremento,Incremento,Incremento);
            }
            // Checked after the increment, so the direction flips on the frame the counter reaches
            // exactly 40.
            if(Contador==40){//Cuando llega a un límite cambio su sentido
                Aumento=false;
            }
        }
        // Not an else: on the frame Aumento turns false this block also runs, stepping the counter
        // straight back to 39.
        if(Aumento==false){
            Contador = Contador - 1;
            if(Contador%4==0){//Si el cotador es múltiplo de 4 disminuye el tamaño a velocidad x
                gameObject.transform.localScale = gameObject.transform.localScale - new Vector3(Incremento,Incremento,Incremento);
            }
            // The counter falls to 0, so on the way down it also shrinks 10 times, and the size
            // comes back to where it began each cycle.
            if(Contador==0){//Cuando llega a un límite cambio su sentido
                Aumento=true;
            }
        }
    
    }
}
