/*
 * Drives a fresh Escena through Engine.Frame in 0.02-second steps and checks movement, jumping,
 * letter pickup and counting, the end of the game, the help timer, camera follow and the
 * animations. The constructor clears the engine's static objects, coroutines and input before
 * building the scene, because Engine and Input are static and would otherwise carry objects and
 * held keys from one test into the next. Frames holds a key for its whole run and releases it
 * afterwards; RightUntil steps right one frame at a time until a condition holds.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {
    readonly Escena e;
    readonly Rigidbody rb;

    public GameTests(){
        Engine.Clear();
        e = new Escena();
        rb = e.player.GetComponent<Rigidbody>();
    }

    static void Frames(int n, KeyCode? key = null){
        if (key != null) Input.Hold(key.Value, true);
        for (int i = 0; i < n; i++) Engine.Frame(0.02f);
        if (key != null) Input.Hold(key.Value, false);
    }

    static void RightUntil(Func<bool> done){
        // The 500-frame cap (10 seconds) stops the loop when the condition never holds, and the
        // assert that follows then reports the failure.
        for (int i = 0; i < 500 && !done(); i++) Frames(1, KeyCode.RightArrow);
    }

    /// <summary>
    /// The tolerance applies to the sum of the absolute differences on all three axes, not to each
    /// axis.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 0.01f, $"{expected} != {actual}");

    [Fact]
    public void ArrowsMoveAlongZUnderMaxSpeedAndLeftTurnsBack(){
        for (int i = 0; i < 30; i++){
            Frames(1, KeyCode.RightArrow);
            Assert.True(rb.velocity.z <= e.jugador.maxSpeed);
        }
        float z = e.player.transform.position.z;
        Assert.True(z > 2);
        Frames(30, KeyCode.LeftArrow);
        Assert.False(e.jugador.facingRight);
        Assert.True(e.player.transform.position.z < z);
    }

    [Fact]
    public void JumpLiftsOnlyFromTheGround(){
        // Five frames let the player settle on the island before the first press.
        Frames(5);
        Input.Press("Jump");
        Frames(10);
        Assert.True(e.player.transform.position.y > 1.5f);
        float vy = rb.velocity.y;
        // A second press in mid-air must add no lift: the vertical speed has to keep falling under
        // gravity.
        Input.Press("Jump");
        Frames(1);
        Assert.True(rb.velocity.y < vy);
    }

    [Fact]
    public void LettersAreCountedAndPickUpOnlyHidden(){
        RightUntil(() => !e.pickUp.activeSelf);
        // pickUp at z 12.5 lies after A and E at 5 and 10, so two letters have been counted by the
        // time it hides.
        Assert.Equal(2, e.jugador.count);
        RightUntil(() => !e.letras[3].activeSelf);
        Assert.Equal("LETRAS: A E I O ", e.countText.text);
        Assert.Equal(4, e.jugador.count);
        var audio = e.player.GetComponent<AudioSource>();
        Assert.Same(e.letra, audio.clip);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void FifthLetterEndsTheGame(){
        int quits = 0;
        Application.quitting += () => quits++;
        RightUntil(() => !e.letras[4].activeSelf);
        Assert.Same(e.victory, e.player.GetComponent<AudioSource>().clip);
        Assert.True(e.winText.activeSelf);
        Assert.False(e.ayuda.activeSelf);
        Frames(20, KeyCode.RightArrow);
        Assert.False(e.segundaU.activeSelf);
        Assert.Equal(5, e.jugador.count);
        Assert.Equal(RigidbodyConstraints.FreezeAll, rb.constraints);
        Assert.Equal(new Vector3(0, 140, 90), e.player.transform.eulerAngles);
        // The quit must come between 335 and 345 frames after the fifth letter is taken, that is
        // between 6.7 and 6.9 seconds.
        Frames(315);
        Assert.Equal(0, quits);
        Frames(10);
        Assert.True(quits > 0);
    }

    [Fact]
    public void HelpParksThePlayerForSixSeconds(){
        Frames(301);
        var start = e.player.transform.position;
        e.boton.Ayuda();
        Assert.True(e.salida.activeSelf);
        Assert.False(e.ayuda.activeSelf);
        // 74.9 is the platform top at 74.4 plus half the player's height.
        Assert.Equal(new Vector3(63, 74.9f, -12), e.player.transform.position);
        // 299 frames after the call (5.98 s) the exit button is still shown; one more frame,
        // reaching 6 s, hides it.
        Frames(299);
        Assert.True(e.salida.activeSelf);
        Frames(1);
        Assert.False(e.salida.activeSelf);
        Assert.True(e.ayuda.activeSelf);
        Assert.Equal(start, e.player.transform.position);
    }

    [Fact]
    public void ExitQuits(){
        bool quit = false;
        Application.quitting += () => quit = true;
        e.salir.Chao();
        Assert.True(quit);
    }

    [Fact]
    public void CameraKeepsItsOffsetAndShowsHelpAfterSixSeconds(){
        Transform camara = e.camara.transform, player = e.player.transform;
        var offset = camara.position - player.position;
        Frames(10, KeyCode.RightArrow);
        Near(player.position + offset, camara.position);
        Assert.True(e.ini.activeSelf);
        Frames(291);
        Assert.False(e.ini.activeSelf);
        Assert.True(e.ayuda.activeSelf);
        var before = camara.position;
        e.boton.Ayuda();
        Frames(10);
        Near(before, camara.position);
        Frames(300);
        Near(player.position + offset, camara.position);
    }

    [Fact]
    public void LetterScaleGoesUpATenthAndBack(){
        Transform letra = e.letras[1].transform;
        Frames(2);
        Assert.Equal(1f, letra.localScale.x, 4);
        Frames(1);
        Assert.Equal(1.01f, letra.localScale.x, 4);
        Frames(36);
        Assert.Equal(1.1f, letra.localScale.x, 4);
        Frames(39);
        Assert.Equal(1f, letra.localScale.x, 4);
    }

    [Fact]
    public void IslandAndLettersTurnFortyFiveDegreesASecond(){
        // 50 frames make one second; the island turns +45 on z and the letters -45 on y.
        Frames(50);
        Assert.Equal(45f, e.isla.transform.eulerAngles.z, 2);
        Assert.Equal(-45f, e.letras[0].transform.eulerAngles.y, 2);
    }

    [Fact]
    public void FallingLetterSoundsWhenItLands(){
        var audio = e.letraQueCae.GetComponent<AudioSource>();
        // From y 3 the box's bottom falls 2.5 units, which under 9.81 gravity takes about 0.71 s
        // (about 36 frames), so it has not landed after 5 frames but has after 65.
        Frames(5);
        Assert.False(audio.isPlaying);
        Frames(60);
        Assert.True(audio.isPlaying);
    }
}
