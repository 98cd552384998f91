/*
 * Runs a three-piece placement puzzle. On enable it swaps the positions of two of the first three
 * pieces, sends HideG to the object named Clippox, pauses the game and tells the puzzle controller
 * to hide its gem icons. Pieces report each drop through ComprobarFicha, which snaps the piece to
 * nearby holes and counts snapped pieces. At a count of three, ComprobarFichas checks every piece
 * against its own hole. Success opens the door and starts a timed chain of states (fade out, fade
 * in, destroy) that Update runs one call per frame; failure sends every piece back to its start.
 */
using UnityEngine;

public class Altar : MonoBehaviour
{
    public delegate void StateFunc();
    public StateFunc stateAction = null;
    public float stateStartTime;
    public bool initVar = false;
    public float timer = 0f;
    public AudioClip Pirin;
    public AudioClip Pulsador;
    public GameObject[] Huecos;
    public Pieza[] Piezas;
    private int enPosicion;

    public LockedDoor Puerta;
    public GameObject PuzleController;

    public Texture2D Fade;

    private float stateTime
    {
        get
        {
            // Real time is not scaled by Time.timeScale, so state timers keep advancing even when
            // the time scale is zero.
            return Time.realtimeSinceStartup - stateStartTime;
        }
    }

    public bool initialising
    {
        get
        {
            // Reads true only once after each ChangeState because the read clears the flag, so a
            // state's setup block runs on its first frame only.
            bool temp = initVar;
            initVar = false;
            return temp;
        }
    }

    public float TimeScale
    {
        get
        {
            // Fraction of the state's timer that has passed. With a timer of 0.5 and 0.6 s elapsed
            // this gives 1.2, so the "> 1" checks move on.
            return stateTime / timer;
        }
    }

    public void ChangeState(StateFunc newState, float newtimer)
    {
        // The clock and the setup flag are reset together with the delegate, so the new state sees
        // initialising as true on its next call.
        stateStartTime = Time.realtimeSinceStartup;
        initVar = true;
        timer = newtimer;
        stateAction = newState;
    }

    void OnEnable()
    {
        //VARIAMOS LAS POS DE LAS FICHAS
        int NumRand1 = Random.Range(0, 3);
        int NumRand2 = Random.Range(0, 3);

        // Random.Range with ints excludes the maximum, so both indexes fall in 0..2. If they are
        // equal, the piece is swapped with itself and nothing moves.
        Vector3 Temp = Piezas[0+NumRand1].transform.position;
        Piezas[0+NumRand1].transform.position = Piezas[0+NumRand2].transform.position;
        // StartPosition is swapped along with the position, so BackToStart returns each piece to
        // its shuffled spot.
        Piezas[0 + NumRand1].StartPosition = Piezas[0 + NumRand2].transform.position;
        Piezas[0+NumRand2].transform.position = Temp;
        Piezas[0+NumRand2].StartPosition = Temp;

        //DESAPAREZCO A CLIPPOX
        GameObject.Find("Clippox").SendMessage("HideG");
        PauseManager.PauseGame();
        PuzleController.SendMessage("HideGemsGui");
    }

    void FundirFuera()
    {
        if (initialising)
        {
            iTween.CameraFadeOrSwapCurrent(Fade, 200);
            // Fades to fully opaque over 0.5 s, ignoring the time scale, because the game was
            // paused on enable.
            iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5f, "ignoretimescale", true));
        }

        if (TimeScale > 1)
        {
            ChangeState(new StateFunc(FundirDentro), 0.5f);
        }
    }
    void FundirDentro()
    {
        if (initialising)
        {
            // The altar is recorded as destroyed once the screen is black, before the fade back
            // in.
            GameSaveSystem.SaveObjectState(gameObject.name, SaveObject.States.DESTROY);
            iTween.CameraFadeOrSwapCurrent(Fade, 200);
            iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 0.5f, "ignoretimescale", true));
        }

        if (TimeScale > 1)
        {
            ChangeState(new StateFunc(Destruir), 0.5f);
        }
    }
    void Destruir()
    {
        if (initialising)
        {
            PauseManager.ResumeGame();
            // Destroying the parent removes the whole puzzle, this altar included. Unity defers
            // the destroy to the end of the frame, so the next line still runs.
            Destroy(transform.parent.gameObject);
            GameObject.Find("Clippox").SendMessage("ShowG");
        }
    }

    void Update()
    {
        if (stateAction != null)
            stateAction();
    }

    void ComprobarFichas()
    {
        //COMPROBAMOS SI HA ACERTADO
        bool TodoBien = true;
        // Piezas[i] must lie within 1 unit of Huecos[i]. A piece sitting in another piece's hole
        // counts as wrong.
        for (int i = 0; i < 3; i++)
        {
            if (Vector3.Distance(Huecos[i].transform.position, Piezas[i].transform.position) > 1f)
            {
                TodoBien = false;
            }
        }
        if (TodoBien)
        {
            UPSound.PlayOneShot(Pirin,1);
            UPSound.PlayOneShot(Pulsador, 1);

            Puerta.Open();
            ChangeState(new StateFunc(FundirFuera), 0.5f);
        }
        else
        {
            // Any mismatch resets all three pieces and the snap counter together, so the count and
            // the board stay in step.
            for (int i = 0; i < 3; i++)
            {
                Piezas[i].BackToStart();
            }
            enPosicion = 0;
        }
    }
    public void ComprobarFicha(Pieza thisPieza)
    {
        for (int i = 0; i < 3; i++)
        {
            // Snapping uses a wider 2-unit radius than the 1-unit final check. The piece is moved
            // onto the hole and counted.
            if (Vector3.Distance(Huecos[i].transform.position, thisPieza.transform.position) < 2f)
            {
                thisPieza.transform.position = Huecos[i].transform.position;
                thisPieza.Encajar();
                enPosicion += 1;
            }
        }
        // The full check runs only when exactly three snaps have been counted since the last
        // reset.
        if (enPosicion == 3)
        {
            ComprobarFichas();
        }

    }
    /// <summary>
    /// Sent by Pieza when a snapped piece is picked up again, undoing its count.
    /// </summary>
    public void Desencajar()
    {
        enPosicion -= 1;
    }
}
