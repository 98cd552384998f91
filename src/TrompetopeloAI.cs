/*
 * Runs a flying enemy as an Enemy state machine whose states advance only while it is visible, or
 * while it is falling or dying. Idle tweens to a random waypoint with iTween and hands off to
 * Flying, which returns to Idle. When TrompArea has reported Clippox inside and 3 seconds have
 * passed since the last volley, GoToFirePosition tweens to FirePosition. Its oncomplete callback
 * StartFiring enters Attack, which shoots Ball and repeats on a coin flip. Ice magic or a ray stun
 * leads to Fall, which drops the enemy to the "Suelo" ground, and then to Die, which may spawn
 * Mana and destroys the parent object.
 */
using UnityEngine;

public class TrompetopeloAI : Enemy
{
    /// <summary>
    /// This is the volume for the shot and death one-shot sounds.
    /// </summary>
    private const float VolumenEfectos = 0.7f;
    /// <summary>
    /// Must hold at least one entry, because Idle indexes it with Random.Range(0, Length), which
    /// excludes Length.
    /// </summary>
    public Transform[] WayPoints;
    public Transform FirePosition;

    /// <summary>
    /// Used as the tween time in seconds, so a larger value gives a slower flight; Flying receives
    /// the same value.
    /// </summary>
    public float VelocidadVuelo;
    /// <summary>
    /// The spawned copy is sent a SetRotation message, so the prefab needs a component that handles
    /// it.
    /// </summary>
    public GameObject Ball;
    public Transform BallFirePosition;
    public GameObject Mana;
    public AudioClip SonidoDisparo;
    public AudioClip DieAudio;

    /// <summary>
    /// Set and cleared only through TriggerEnter and TriggerExit, which TrompArea calls; Idle needs
    /// it before heading to FirePosition.
    /// </summary>
    private bool ClippoxInside;
    private LayerMask mask;

    /// <summary>
    /// Time.time when the last volley ended; Idle waits 3 seconds past it.
    /// </summary>
    private float TimeCounterSinceAttack;
    private Renderer thisRenderer;

    // Use this for initialization
    private void Start()
    {
        Startb();

        // This one-bit mask restricts Fall's downward ray to the "Suelo" layer.
        mask = 1 << LayerMask.NameToLayer("Suelo");

        var GO = GameObject.Find("Clippox");
        ClippoxS = (CharacterMaster)GO.GetComponent("CharacterMaster");
        Clippox = (Transform)GO.GetComponent("Transform");
        ClippoxInside = false;
        TimeCounterSinceAttack = 0;
        ChangeState(Idle, 20);

        PauseManager.OnGamePause += OnGamePause;
        PauseManager.OnGameResume += OnGameResume;
        CharacterMaster.OnPauseMagic += OnPauseMagic;
        CharacterMaster.OnResumeMagic += OnResumeMagic;

        thisRenderer = renderer;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!PauseManager.Pause)
        {
            // States only advance while the renderer is visible on some camera. Fall and Die are
            // the exceptions, so a drop that leaves view still ends in Die and removal.
            if (thisRenderer.isVisible || stateAction == Fall || stateAction == Die)
            {
                StateName = stateAction.Method.Name;
                stateAction();
            }
        }
    }

    private void OnDisable()
    {
        PauseManager.OnGamePause -= OnGamePause;
        PauseManager.OnGameResume -= OnGameResume;
        CharacterMaster.OnPauseMagic -= OnPauseMagic;
        CharacterMaster.OnResumeMagic -= OnResumeMagic;
    }

    private void OnGamePause()
    {
        // Only this object's sound and tweens are paused; state updates stop through the
        // PauseManager.Pause check in Update.
        audio.Pause();
        iTween.Pause(gameObject);
    }

    private void OnGameResume()
    {
        audio.Play();
        iTween.Resume(gameObject);
    }

    private void OnPauseMagic()
    {
        audio.Pause();
        if (gameObject != null)
        {
            // Stop, unlike the Pause used for game pause, discards the current flight, so after
            // thawing the enemy starts a fresh tween from where it froze.
            var script = (iTween) gameObject.GetComponent(typeof(iTween));
            if (script != null)
            {
                iTween.Stop(gameObject);
            }
        }
        Sprite.PlayAnim(5);
        ChangeState(Hielo, 1);
        Congelado = true;
    }

    private void OnResumeMagic()
    {
        var script = (iTween) gameObject.GetComponent(typeof(iTween));
        if (script != null)
        {
            iTween.Resume();
        }
        audio.Play();
        Congelado = false;
        ChangeState(Idle, 2);

        if (ParticulasHieloRerefencia != null)
        {
            Destroy(ParticulasHieloRerefencia);
        }
    }

    /// <summary>
    /// If no resume arrives before TimeScale passes 1, the freeze ends by dropping the enemy
    /// through Fall.
    /// </summary>
    public override void Hielo()
    {
        if (initialising)
        {
        }

        if (TimeScale > 1)
        {
            Congelado = false;
            ChangeState(Fall, 1);
        }
    }

    public void Fall()
    {
        if (initialising)
        {
            Debug.DrawRay(thisTransform.position, -Vector3.up*20);
            RaycastHit hit;
            // The rotation is briefly aimed at the ground point to read its z angle, then restored
            // with that angle plus 180, turning the sprite over. The enemy then sinks over 0.5 s
            // to 1 unit above the hit. With no ground below, it only plays the animation.
            if (Physics.Raycast(thisTransform.position, -Vector3.up, out hit, Mathf.Infinity, mask))
            {
                Sprite.PlayAnim(1);
                Quaternion rotInic = thisTransform.rotation;
                thisTransform.LookAt(hit.point);
                Vector3 rotFinRay = thisTransform.eulerAngles;
                thisTransform.rotation = rotInic;
                thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y,
                   rotFinRay.z + 180);

                iTween.MoveTo(gameObject,
                             iTween.Hash("position", new Vector3(hit.point.x, hit.point.y + 1,
                                hit.point.z),
                                "time", 0.5f,
                                "easetype", iTween.EaseType.easeInCubic));
            }
            else
            {
                Sprite.PlayAnim(1);
            }
        }

        if (TimeScale > 1)
        {
            ChangeState(Die, 0.5f);
        }
    }

    public override void Die()
    {
        if (initialising)
        {
            // Random.Range(1, 101) gives 1 to 100, so values 71 to 100 drop Mana: a 30% chance.
            if (Random.Range(1, 101) > 70)
            {
                Instantiate(Mana, thisTransform.position, Quaternion.identity);
            }
            // This undoes the upside-down turn Fall applied.
            if (thisTransform.eulerAngles.z != 0)
            {
                thisTransform.Rotate(new Vector3(0, 0, 180));
            }
            UPSound.PlayOneShot(DieAudio, VolumenEfectos);
            Sprite.PlayAnim(4);
            Sprite.autoResize = false;
            // The corpse is drawn at twice its size, raised 2 units and brought 2 units toward -z.
            Sprite.width = Sprite.width * 2;
            Sprite.height = Sprite.height * 2;
            thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y + 2,
               thisTransform.position.z - 2);
        }
        if (TimeScale > 1)
        {
            // The save key and the destroyed object are the parent, so this enemy must sit under a
            // parent transform.
            GameSaveSystem.SaveObjectState(thisTransform.parent.name, SaveObject.States.Destroyed);
            Destroy(transform.parent.gameObject);
        }
    }

    public override void Attack()
    {
        if (initialising)
        {
            UPSound.PlayOneShot(SonidoDisparo, VolumenEfectos);
            var LaBalla = (GameObject)Instantiate(Ball);
            LaBalla.transform.position = BallFirePosition.position;
            LaBalla.transform.LookAt(Clippox);
            // The projectile is told 90 when Clippox is to the left and 270 when it is to the
            // right.
            if (Clippox.position.x < thisTransform.position.x)
            {
                LaBalla.SendMessage("SetRotation", 90);
            }
            else
            {
                LaBalla.SendMessage("SetRotation", 270);
            }
        }
        if (TimeScale > 1)
        {
            // atacar is 0 to 9; 5 to 9 (half the cases) fire again, while the rest return to Idle
            // and start the 3-second cooldown.
            int atacar = Random.Range(0, 10);
            if (atacar >= 5)
            {
                ChangeState(Attack, 2);
            }
            else
            {
                ChangeState(Idle, 5);
                TimeCounterSinceAttack = Time.time;
            }
        }
    }

    /// <summary>
    /// FlyTo switches straight to Flying, so Idle lasts one frame unless the check below overrides
    /// it with GoToFirePosition in that same frame.
    /// </summary>
    public override void Idle()
    {
        if (initialising)
        {
            Sprite.PlayAnim(0);
        }
        int rondawp = Random.Range(0, WayPoints.Length);
        FlyTo(WayPoints[rondawp].position);

        // For example, with a volley that ended at t=10, the move to FirePosition can start from
        // t=13 onward while Clippox is inside.
        if (TimeCounterSinceAttack + 3 < Time.time && ClippoxInside)
        {
            ChangeState(GoToFirePosition, 2);
        }
    }

    /// <summary>
    /// This waits out the flight tween, then picks the next waypoint.
    /// </summary>
    private void Flying()
    {
        if (TimeScale > 1)
        {
            ChangeState(Idle, 0.6f);
        }
    }

    private void Alert()
    {
        Sprite.PlayAnim(2);
        ChangeState(GoToFirePosition, 2);
    }

    public void Rayo()
    {
        ChangeState(RayStunned, 2);
    }

    /// <summary>
    /// Stops the tween where the enemy stands and zeroes Vidas. A frozen enemy goes straight to
    /// Die; otherwise it falls first.
    /// </summary>
    public override void RayStunned()
    {
        if (initialising)
        {
            Sprite.PlayAnim(1);
            iTween.Stop(gameObject);
        }
        if (TimeScale > 1)
        {
            Vidas = 0;
            if (Congelado)
            {
                ChangeState(Die, 0.5f);
            }
            else
            {
                ChangeState(Fall, 1);
            }
        }
    }

    /// <summary>
    /// Faces y 0 for targets to the left and y 180 to the right, the convention used throughout.
    /// easeInOutBack overshoots slightly at both ends of the move.
    /// </summary>
    private void FlyTo(Vector3 position)
    {
        if (position.x < thisTransform.position.x)
        {
            thisTransform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            thisTransform.eulerAngles = new Vector3(0, 180, 0);
        }
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", VelocidadVuelo, "easetype",
           iTween.EaseType.easeInOutBack));
        ChangeState(Flying, VelocidadVuelo);
    }

    /// <summary>
    /// The state does nothing after entry; it ends only when the tween finishes and iTween calls
    /// StartFiring by name.
    /// </summary>
    private void GoToFirePosition()
    {
        if (initialising)
        {
            Sprite.PlayAnim(3);
            if (FirePosition.position.x < thisTransform.position.x)
            {
                thisTransform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                thisTransform.eulerAngles = new Vector3(0, 180, 0);
            }
            iTween.MoveTo(gameObject, iTween.Hash("position", FirePosition.position, "time", VelocidadVuelo, "easetype",
               iTween.EaseType.easeInOutBack, "oncomplete", "StartFiring"));
        }
    }

    public void StartFiring()
    {
        // A tween that completes after a ray stun must not pull the enemy out of RayStunned.
        if (stateAction != RayStunned)
        {
            if (Clippox.position.x < thisTransform.position.x)
            {
                thisTransform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                thisTransform.eulerAngles = new Vector3(0, 180, 0);
            }
            Sprite.PlayAnim(3);
            ChangeState(Attack, 2);
        }
    }

    public void TriggerEnter()
    {
        // Entering the zone is ignored while dying, falling or stunned, so those sequences are not
        // interrupted.
        if ((stateAction != Die) && (stateAction != Fall) && (stateAction != RayStunned))
        {
            ChangeState(Alert, 0.4f);
            ClippoxInside = true;
        }
    }

    public void TriggerExit()
    {
        if ((stateAction != Die) && (stateAction != Fall) && (stateAction != RayStunned))
        {
            // Leaving the zone returns to Idle and blocks the next fire run until Clippox enters
            // again.
            ChangeState(Idle, 10);
            ClippoxInside = false;
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.transform.tag == "Clippox")
        {
            // Touching the enemy costs Clippox 1, except while the enemy falls or dies.
            if (stateAction != Fall && stateAction != Die)
            {
                ClippoxS.RecibirGolpe(1);
            }
        }
    }

    public override void EstadoLanzazo()
    {
    }
}
