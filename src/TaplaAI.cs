/*
 * Runs a ground enemy as a state machine built on Enemy, where stateAction holds the current state
 * method. Update calls that method each frame while the game is unpaused and the CharacterMaster
 * reference exists. Idle patrols and turns at nearby obstacles; when Clippox is seen ahead it goes
 * to Cargar, which turns toward Clippox and leads into the Attack charge. After an attack,
 * DescansarAtaque returns to Idle. Idle ends in AnimacionReposo, which picks at random between
 * Idle and Attack. Lanzazo and Rayo are the entry points for hits from outside, and static pause
 * and ice-magic events are subscribed in Start and removed in OnDisable.
 */
using UnityEngine;

public class TaplaAI : Enemy
{
    private const float VolumenEfectos = 0.6f;
    /// <summary>
    /// Walking speed in Idle; Attack moves at Velocidad*VelocidadCorrer, so with Velocidad 2 and
    /// VelocidadCorrer 3 the charge covers 6 units per second.
    /// </summary>
    public float Velocidad;
    public float VelocidadCorrer;
    /// <summary>
    /// True means moving toward +x with eulerAngles.y at 180; false means toward -x with y at 0.
    /// Cargar and Attack set it toward Clippox, and Idle flips it at an obstacle.
    /// </summary>
    public bool AndandoDerecha;

    // Use this for initialization
    private void Start()
    {
        Startb();
        // The scene must contain an object named exactly "Clippox"; otherwise GO is null and the
        // GetComponent calls below throw.
        var GO = GameObject.Find("Clippox");
        ClippoxS = (CharacterMaster) GO.GetComponent("CharacterMaster");
        Clippox = (Transform) GO.GetComponent("Transform");
        AndandoDerecha = false;
        // Patrolling begins leftward, because AndandoDerecha is false.
        ChangeState(Idle, 2);

        // These are static events, so they keep a reference to this instance until OnDisable
        // removes the same four handlers.
        PauseManager.OnGamePause += OnGamePause;
        PauseManager.OnGameResume += OnGameResume;
        CharacterMaster.OnPauseMagic += OnPauseMagic;
        CharacterMaster.OnResumeMagic += OnResumeMagic;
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
        Sprite.PauseAnim();
    }

    private void OnGameResume()
    {
        Sprite.UnpauseAnim();
    }

    /// <summary>
    /// Ice magic plays frame 7 and parks the enemy in Hielo, which does nothing, until
    /// OnResumeMagic sends it back to Idle. While Congelado is set, Lanzazo kills at once and
    /// contact no longer plays the hit animation.
    /// </summary>
    private void OnPauseMagic()
    {
        Sprite.PlayAnim(7);
        ChangeState(Hielo, 4);
        Congelado = true;
    }

    private void OnResumeMagic()
    {
        Congelado = false;
        ChangeState(Idle, 2);
    }

    public override void Hielo()
    {
        if (initialising)
        {
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (PauseManager.Pause == false)
        {
            StateName = stateAction.Method.Name;
            // Unity's bool conversion treats a missing or destroyed CharacterMaster as false, so
            // no state runs until BuscarClippox supplies one.
            if (ClippoxS)
            {
                stateAction();
            }
            else
            {
                BuscarClippox();
            }
        }
    }

    /// <summary>
    /// On entry, the enemy moves 10 units toward -z and plays the death animation; once TimeScale
    /// passes 1, its name is saved as Destroyed and the object is removed.
    /// </summary>
    public override void Die()
    {
        if (initialising)
        {
            thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y,
                thisTransform.position.z - 10);
            Sprite.PlayAnim(6);
        }
        if (TimeScale > 1)
        {
            GameSaveSystem.SaveObjectState(thisTransform.name, SaveObject.States.Destroyed);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The charge continues only while Clippox stays on the side the enemy faces; if Clippox
    /// crosses behind, the charge returns to Idle.
    /// </summary>
    public override void Attack()
    {
        if (initialising)
        {
            if (Clippox.position.x > thisTransform.position.x)
            {
                thisTransform.eulerAngles = new Vector3(0, 180, 0);
                AndandoDerecha = true;
            }
            else
            {
                thisTransform.eulerAngles = new Vector3(0, 0, 0);
                AndandoDerecha = false;
            }
            Sprite.PlayAnim(3);
        }
        RaycastHit hit;
        if (AndandoDerecha)
        {
            if (Clippox.position.x > thisTransform.position.x)
            {
                // Each frame, a 3-unit probe looks ahead. If nothing is hit, the enemy keeps
                // running; a Clippox hit knocks Clippox back and starts the rest state; any other
                // obstacle ends the charge.
                if (!Physics.Raycast(thisTransform.position, Vector3.right, out hit, 3))
                {
                    thisTransform.Translate(thisTransform.right*Time.deltaTime*Velocidad*VelocidadCorrer);
                }
                else if (hit.transform.tag == "Clippox")
                {
                    // The knockback code depends on direction: 14 when the enemy charges right and
                    // 13 when it charges left, matching the side rule in OnTriggerEnter.
                    ClippoxS.RecibirGolpeLanzar(14);
                    Sprite.PlayAnim(4);
                    ChangeState(DescansarAtaque, 2);
                }
                else
                {
                    ChangeState(Idle, 2);
                }
            }
            else
            {
                ChangeState(Idle, 2);
            }
        }
        else
        {
            if (Clippox.position.x < thisTransform.position.x)
            {
                if (!Physics.Raycast(thisTransform.position, Vector3.right*-1, out hit, 3))
                {
                    thisTransform.Translate(thisTransform.right*-1*Time.deltaTime*Velocidad*VelocidadCorrer);
                }
                else if (hit.transform.tag == "Clippox")
                {
                    ClippoxS.RecibirGolpeLanzar(13);
                    Sprite.PlayAnim(4);
                    ChangeState(DescansarAtaque, 2);
                }
                else
                {
                    ChangeState(Idle, 2);
                }
            }
            else
            {
                ChangeState(Idle, 2);
            }
        }
    }

    public void DescansarAtaque()
    {
        if (TimeScale > 1)
        {
            ChangeState(Idle, 1);
        }
    }

    public override void Idle()
    {
        if (initialising)
        {
            Sprite.PlayAnim(2);
        }
        if (AndandoDerecha)
        {
            RaycastHit hit;
            bool cargar = false;
            // A 50-unit look ahead only triggers a charge if Clippox is the first thing hit; a
            // nearer wall blocks the sight.
            if (Physics.Raycast(thisTransform.position, Vector3.right, out hit, 50))
            {
                if (hit.transform.tag == "Clippox")
                {
                    cargar = true;
                    ChangeState(Cargar, 2);
                }
            }
            if (!cargar)
            {
                // At an obstacle within 3 units the enemy turns around; the angle set here is the
                // one the opposite direction uses.
                if (!Physics.Raycast(thisTransform.position, Vector3.right, 3))
                {
                    thisTransform.Translate(thisTransform.right*Time.deltaTime*Velocidad);
                }
                else
                {
                    thisTransform.eulerAngles = new Vector3(0, 0, 0);
                    AndandoDerecha = !AndandoDerecha;
                }
            }
        }
        else
        {
            RaycastHit hit;
            bool cargar = false;
            if (Physics.Raycast(thisTransform.position, Vector3.right*-1, out hit, 50))
            {
                if (hit.transform.tag == "Clippox")
                {
                    cargar = true;
                    ChangeState(Cargar, 2);
                }
            }
            if (!cargar)
            {
                if (!Physics.Raycast(thisTransform.position, Vector3.right*-1, 3))
                {
                    thisTransform.Translate(thisTransform.right*-1*Time.deltaTime*Velocidad);
                }
                else
                {
                    thisTransform.eulerAngles = new Vector3(0, 180, 0);
                    AndandoDerecha = !AndandoDerecha;
                }
            }
        }
        if (TimeScale > 1)
        {
            ChangeState(AnimacionReposo, 1);
        }
    }

    public void AnimacionReposo()
    {
        if (initialising)
        {
            Sprite.PlayAnim(0);
        }
        if (TimeScale > 1)
        {
            // Random.Range on ints excludes the upper bound, so ataque is 0 to 6: the values 3 to
            // 6 (4 in 7) return to Idle, and 0 to 2 (3 in 7) start an attack.
            int ataque = Random.Range(0, 7);
            if (ataque > 2)
            {
                ChangeState(Idle, 4);
            }
            else
            {
                ChangeState(Attack, 2);
            }
        }
    }

    /// <summary>
    /// This is the wind-up before Attack: it faces Clippox and plays frame 5, then hands over to
    /// Attack once TimeScale passes 1.
    /// </summary>
    public void Cargar()
    {
        if (initialising)
        {
            if (Clippox.position.x > thisTransform.position.x)
            {
                thisTransform.eulerAngles = new Vector3(0, 180, 0);
                AndandoDerecha = true;
            }
            else
            {
                thisTransform.eulerAngles = new Vector3(0, 0, 0);
                AndandoDerecha = false;
            }
            Sprite.PlayAnim(5);
        }
        if (TimeScale > 1)
        {
            ChangeState(Attack, 2);
        }
    }

    public void Lanzazo()
    {
        // Hits are ignored while the enemy is dying, recoiling, or charging.
        if ((stateAction != Die) && (stateAction != EstadoLanzazo) && (stateAction != Attack))
        {
            // A frozen enemy dies from one hit without losing Vidas; otherwise Vidas drops by one,
            // so 2 goes to 1 and the enemy recoils, while 1 goes to 0 and it dies.
            if (Congelado)
            {
                ChangeState(Die, 0.5f);
            }
            else
            {
                Sprite.PlayAnim(1);
                Vidas--;
                if (Vidas <= 0)
                {
                    ChangeState(Die, 0.5f);
                }
                else
                {
                    ChangeState(EstadoLanzazo, 0.3f);
                }
            }
        }
    }

    /// <summary>
    /// After the recoil, a still-frozen enemy stops animating and returns to Hielo; otherwise it
    /// goes back to Idle.
    /// </summary>
    public override void EstadoLanzazo()
    {
        if (TimeScale > 1)
        {
            if (Congelado)
            {
                Sprite.StopAnim();
                ChangeState(Hielo, 2);
            }
            else
            {
                ChangeState(Idle, 2);
            }
        }
    }

    public void Rayo()
    {
        ChangeState(RayStunned, 2);
    }

    /// <summary>
    /// Once TimeScale passes 1 the ray stun always leads to Die; the 10 taken from Vidas does not
    /// affect that.
    /// </summary>
    public override void RayStunned()
    {
        if (initialising)
        {
            Sprite.PlayAnim(1);
        }
        if (TimeScale > 1)
        {
            Vidas -= 10;
            ChangeState(Die, 1);
        }
    }

    /// <summary>
    /// Touching Clippox hurts it outside Attack, which delivers its own hit through the raycast.
    /// The code is 13 when Clippox is on the left and 14 when it is on the right.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Clippox")
        {
            if (stateAction != Attack)
            {
                if (Clippox.position.x < thisTransform.position.x)
                {
                    ClippoxS.RecibirGolpeLanzar(13);
                }
                else
                {
                    ClippoxS.RecibirGolpeLanzar(14);
                }
                if (!Congelado)
                {
                    Sprite.PlayAnim(4);
                }
            }
        }
    }
}
