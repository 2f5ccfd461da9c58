// Does what the editor's scene does: creates the objects with the game's scripts, sets their fields,
// wires the buttons and runs the frames from typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in its constructor and keeps every object and script it wires, which Main and
/// GameTests read and drive.
/// </summary>
public class Escena {
    public GameObject isla, player, segundaU, pickUp, letraQueCae, camara, ini, ayuda, salida, winText;
    public GameObject[] letras;
    public Player jugador;
    public Boton boton;
    public Salir salir;
    public Text countText;
    public AudioClip letra = new AudioClip { name = "letra" }, victory = new AudioClip { name = "victory" };

    /// <summary>
    /// Each box is tagged with its own name, and its collider has no size of its own: the engine
    /// treats it as an axis-aligned box of the transform's position and localScale.
    /// </summary>
    static GameObject Caja(string name, Vector3 position, Vector3 scale, bool trigger = false){
        var o = new GameObject(name) { tag = name };
        o.transform.position = position;
        o.transform.localScale = scale;
        o.AddComponent<Collider>().isTrigger = trigger;
        return o;
    }

    public Escena(){
        var uno = new Vector3(1, 1, 1);
        isla = Caja("isla", new Vector3(0, -1, 40), new Vector3(4, 2, 100));
        // Layer 8 is the bit in the mask 1 << 8 given to jugador.groundLayer below, and only the
        // island is put on it.
        isla.layer = 8;
        isla.AddComponent<Rotacion>();
        // Letter i sits at z = 5i + 5, so A is at 5 and U at 25; at y 0.5 a unit box rests on the
        // island top at y 0 (centre -1, height 2).
        letras = "AEIOU".Select((v, i) => Caja(v.ToString(), new Vector3(0, 0.5f, 5 * i + 5), uno, true)).ToArray();
        foreach (var l in letras){
            l.AddComponent<RotacionLetras>();
            l.AddComponent<CambioTamaño>();
        }
        segundaU = Caja("U", new Vector3(0, 0.5f, 25.5f), uno, true);
        pickUp = Caja("Pick Up", new Vector3(0, 0.5f, 12.5f), uno, true);
        // The platform's top is at 74.4, so a unit box standing on it has its centre at 74.9.
        Caja("plataforma", new Vector3(63, 73.9f, -12), new Vector3(4, 1, 80));

        ini = new GameObject("ini");
        ayuda = new GameObject("ayuda");
        ayuda.SetActive(false);
        salida = new GameObject("salida");
        salida.SetActive(false);
        salir = salida.AddComponent<Salir>();
        winText = new GameObject("winText");
        winText.SetActive(false);
        countText = new GameObject("countText").AddComponent<Text>();
        countText.text = "LETRAS:";

        // Starting at y 0.5 puts the player's bottom exactly on the island top, and the engine's
        // landing check (old bottom no more than 0.01 below the top) holds it there.
        player = Caja("Player", new Vector3(0, 0.5f, 0), uno);
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var pies = new GameObject("pies");
        pies.transform.parent = player.transform;
        // Set after parenting, the world origin is stored as the offset (0, -0.5, 0), the bottom
        // of the player box, which then follows the player.
        pies.transform.position = new Vector3(0, 0, 0);
        jugador = player.AddComponent<Player>();
        jugador.boton = ayuda;
        jugador.groundLayer = new LayerMask { value = 1 << 8 };
        jugador.groundCheck = pies.transform;
        jugador.countText = countText;
        jugador.winText = winText;
        jugador.letra = letra;
        jugador.victory = victory;
        boton = player.AddComponent<Boton>();
        boton.player = player;
        boton.boton = ayuda;
        boton.botonSalida = salida;

        // At x 1.5 the box still overlaps the 4-wide island, so it falls 2.5 units from y 3 and
        // lands on the island's top.
        letraQueCae = Caja("letraQueCae", new Vector3(1.5f, 3, 40), uno);
        letraQueCae.AddComponent<Rigidbody>();
        letraQueCae.AddComponent<AudioSource>();
        letraQueCae.AddComponent<SonidoLetras>().letra = new AudioClip { name = "letra cae" };

        camara = new GameObject("camara");
        camara.transform.position = new Vector3(0, 3.5f, -8);
        var control = camara.AddComponent<CameraControl>();
        control.player = player;
        control.ini = ini;
        control.ayuda = ayuda;
    }

    public static void Main(){
        var escena = new Escena();
        Application.quitting += () => { Console.WriteLine("game quit"); Environment.Exit(0); };
        string line;
        while ((line = Console.ReadLine()) != null){
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string command = words[0];
            if (!new[] { "right", "left", "wait", "jump", "help", "exit" }.Contains(command)){
                Console.WriteLine("commands: right N, left N, wait N, jump, help, exit");
                continue;
            }
            // Engine.Frame clears pressed buttons at the end of each frame, so a jump press counts
            // only in the first of the N frames.
            if (command == "jump") Input.Press("Jump");
            // help and exit act only while their button object is shown; otherwise they just run
            // frames like wait.
            if (command == "help" && escena.ayuda.activeSelf) escena.boton.Ayuda();
            if (command == "exit" && escena.salida.activeSelf) escena.salir.Chao();
            // For commands other than left and right the key is passed with false, so no arrow is
            // held during the frames.
            var key = command == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
            Input.Hold(key, command == "right" || command == "left");
            // A missing or non-numeric count runs one frame and a negative count runs none; at
            // 0.02 s a frame, right 50 holds the arrow for one second.
            int n = words.Length > 1 && int.TryParse(words[1], out int frames) ? frames : 1;
            for (int i = 0; i < n; i++) Engine.Frame(0.02f);
            Input.Hold(key, false);
            var shown = new[] { escena.ayuda, escena.salida, escena.winText }.Where(o => o.activeSelf).Select(o => o.name);
            Console.WriteLine($"player {escena.player.transform.position} camera {escena.camara.transform.position} | {escena.countText.text} | shown: {string.Join(" ", shown)}");
        }
    }
}
