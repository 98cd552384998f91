/*
 * Drives a crawling enemy through a state machine. While walking, it steps along its own right
 * axis each frame, raycasts down to sit 2 units off the surface and tilts to match it. It attacks
 * when the player is visible, close and unblocked. Attack and Fall hand the body to the Rigidbody
 * (gravity on, collider solid) and spin it with torque. Attacking and Falling watch the collision
 * count and the spin speed, then StopRollingState lands the body, puts it to sleep and makes the
 * collider a trigger again before Idle walks back. GolpeMagico, Lanzazo, Rayo, spikes and the
 * pause-magic events lead through lives in Vidas to EstadoLanzazo, RayStunned or Die.
 */
using UnityEngine;

/// <summary>
/// Enemy that crawls along surfaces by raycasting, charges the player with a rolling headbutt under
/// physics, then settles back onto a surface. Behaviour is a state machine: Update runs stateAction
/// each frame unless paused, and ChangeState takes a state method and its time, by which TimeScale
/// divides the time spent in the state.
/// </summary>
public class IAMapli : Enemy
{
    /// <summary>
    /// Volume passed to every PlayOneShot call in this class.
    /// </summary>
    private const float VolumenEfectos = 0.5f;

    public Rigidbody thisRigid;
    public Collider thiscollider;
    /// <summary>
    /// Counted up by OnCollisionEnter for each solid contact and reset when Attacking and Fall
    /// begin. Attacking stops after 3 contacts, Falling needs at least 1, and Descongelar leaves
    /// once it is above 0.
    /// </summary>
    int Colisiones;
    public float VelocidadMapli;
    /// <summary>
    /// Last surface normal taken from the walking or landing rays. StopRollingState overwrites it
    /// with the ground below before comparing it to the body's up.
    /// </summary>
    Vector3 mynormal;
    /// <summary>
    /// Facing used to choose the left or right variant of each animation. Walk sets it false,
    /// WalkRight sets it true, and the chase checks flip it when the player is behind.
    /// </summary>
    bool DirectionRight;
    /// <summary>
    /// Allows a single 200-unit upward push per failed landing attempt in StopRollingState. It is
    /// set back to true on each successful landing and in Start.
    /// </summary>
    bool jumpbefore;
    /// <summary>
    /// Chosen when StopRollingState begins, from whether a wall lies within 4 units to the world
    /// left. It fixes the sign of the righting torque.
    /// </summary>
    bool returndirectionright;
    /// <summary>
    /// 0 starts the enemy walking left; any other value starts it walking right.
    /// </summary>
    public int Direction;
    /// <summary>
    /// Layers that walking and landing rays can hit. Spikes are included so a ray stops on them and
    /// the tag checks can react.
    /// </summary>
    LayerMask mask;
    LayerMask mask2;
        
    // BEATEN
    public AudioClip StartRollingAudio;
    public AudioClip LaunchAudio;
    public AudioClip StopRollingAudio;
    public AudioClip HitAudio1;
    public AudioClip HitAudio2;
    public AudioClip HitAudio3;
    public AudioClip HitAudio4;
    public AudioClip DieAudio;
    public AudioClip DieAudioCongelado;
    public AudioClip RollingHitAudio;
    private bool LaunchAudioPlayed;
    
    Renderer thisRenderer;

    /// <summary>
    /// Time of the last hit sent to the player, in seconds since level load. Both contact handlers
    /// drop any hit less than 0.5 s after it.
    /// </summary>
    float TiempoEntreGolpes;


    private void Start()
    {
        Startb();
        jumpbefore = true;

        // Cached transform read by every state method.
        thisTransform = transform;

        if (Direction == 0) {
            ChangeState(Walk, 1);
        }
        else {
            ChangeState(WalkRight, 1);
        }

        // GolpeMagico takes 2 lives and EstadoLanzazo takes 1, so from 4 the enemy dies after two
        // magic hits, four spear hits, or one magic hit plus two spear hits.
        Vidas = 4;
        Colisiones = 0;
        mask = (1 << LayerMask.NameToLayer("Suelo") |
                1 << LayerMask.NameToLayer("Pared") |
                1 << LayerMask.NameToLayer("Pinchos"));

        // Everything except the player, enemies and Ignore Raycast, so a Linecast to Clippox finds
        // only geometry in the way.
        mask2 = (1 << LayerMask.NameToLayer("Clippox") |
                1 << LayerMask.NameToLayer("Enemigo") |
                1 << LayerMask.NameToLayer("Ignore Raycast"));

        // Inverting turns the three excluded layers into a mask of every other layer.
        mask2 = ~mask2;

        // The player is found once by object name. The chase checks and the contact handlers read
        // its position.
        Clippox = GameObject.Find("Clippox").GetComponent("Transform") as Transform;
        
        DirectionRight = true;
        returndirectionright = false;

        LaunchAudioPlayed = false;

        // isVisible on this renderer gates the chase checks and picks StopRollingState's careful
        // landing over the instant one.
        thisRenderer = renderer;
    }

    // Subscribed in OnEnable and removed in OnDisable, so re-enabling the object subscribes again.
    void OnEnable()
    {
        CharacterMaster.OnPauseMagic += OnPauseMagic;
        CharacterMaster.OnResumeMagic += OnResumeMagic;
    }

    void OnDisable()
    {
        CharacterMaster.OnPauseMagic -= OnPauseMagic;
        CharacterMaster.OnResumeMagic -= OnResumeMagic;
    }

    /// <summary>
    /// Drops the enemy under physics with its velocity zeroed, shows the frozen animation (10 or 9
    /// by facing) and enters Hielo for time 4. Congelado makes Lanzazo kill outright and Die play
    /// the frozen death sound.
    /// </summary>
    void OnPauseMagic()
    {
        thisRigid.useGravity = true;
        thiscollider.isTrigger = false;
        thisRigid.velocity = new Vector3(0, 0, 0);
        if (DirectionRight)
        {
            Sprite.PlayAnim(10);
        }
        else
        {
            Sprite.PlayAnim(9);
        }
        ChangeState(Hielo, 4);
        Congelado = true;
    }

    /// <summary>
    /// Clears the frozen flag and removes the ice particles if any exist. After Descongelar, it
    /// always ends in StopRollingState with time 2.
    /// </summary>
    void OnResumeMagic()
    {
        Congelado = false;
        if (ParticulasHieloRerefencia != null)
        {
            Destroy(ParticulasHieloRerefencia);
        }
        Descongelar();
        ChangeState(StopRollingState, 2);

    }

    public override void Hielo()
    {
        if (initialising) { }
    }

    /// <summary>
    /// On a state's first frame it turns physics back on. It goes to StopRollingState once the body
    /// has touched something or its time has passed.
    /// </summary>
    public void Descongelar(){
        if (initialising) {
            thisRigid.useGravity = true;
            thiscollider.isTrigger = false;
        }
        if (Colisiones > 0 || TimeScale > 1)
        {
            ChangeState(StopRollingState, 2);
        }
    }

    void Update()
    {
        // StateName mirrors the running method's name each frame. No state runs while
        // PauseManager.Pause is set.
        if (!PauseManager.Pause)
        {
            StateName = stateAction.Method.Name;
            stateAction();
        }
    }

    void FixedUpdate()
    {
        // Each physics step clamps x and y speed to ±35, so torque and pushes cannot fling the
        // body; for example (50, -40) becomes (35, -35). Z is left as is.
        thisRigid.velocity = new Vector3(Mathf.Clamp(thisRigid.velocity.x, -35, 35), Mathf.Clamp(thisRigid.velocity.y, -35, 35), thisRigid.velocity.z);
    }


    // ESTOY IDLE...
    public override void Idle()
    {
            // After its time, the enemy walks away from where it faced: facing right leads to Walk
            // (left), otherwise to WalkRight.
            if (TimeScale > 1)
            {
                if (DirectionRight)
                {
                    ChangeState(Walk, 10);
                }
                else
                {
                    ChangeState(WalkRight, 10);
                }
            }
    }

    // ANDO HACIA LA IZQUIERDA
    void Walk()
    {
        // On the first frame: walking-left animation 0 and facing left.
        if (initialising)
        {
            Sprite.PlayAnim(0);
            DirectionRight = false;
        }

        RaycastHit hitinfo;

        // Candidate spot one frame's step to the left along the body's tilted axis. At
        // VelocidadMapli 5 and 0.02 s per frame, that is 0.1 units.
        Vector3 newPos = thisTransform.position - thisTransform.right * Time.deltaTime * VelocidadMapli;

        // A hit within 4 units along the body's down from the candidate means there is still
        // surface under the next step.
        if (Physics.Raycast(newPos, thisTransform.up * -1, out hitinfo, 4, mask))
        {
            // The body sits 2 units out along the surface normal; every snap in this class uses
            // the same offset.
            thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

            // Only floor and wall tags are walkable. A hit on anything else in the mask sends the
            // enemy to Idle.
            if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                RaycastHit hitinfo2;
                // Probe 1 unit below centre, 2.5 units ahead. Walkable geometry there is a wall to
                // climb, so its normal becomes the new up.
                if (Physics.Raycast(new Vector3(thisTransform.position.x, thisTransform.position.y - 1, thisTransform.position.z), thisTransform.right * -1, out hitinfo2, 2.5f, mask))
                {
                    if (hitinfo2.transform.tag == "Suelo" || hitinfo2.transform.tag == "Pared")
                    {
                        if (hitinfo2.transform.gameObject.name != "pared_teletransporte")
                        {
                            mynormal = hitinfo2.normal;
                            // FromToRotation points the body's up along the normal. Zeroing x and
                            // y on the next line keeps only the turn around z, so the sprite stays
                            // in the play plane.
                            thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo2.normal);
                            thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                        }
                        else
                        {
                            Sprite.StopAnim();
                            ChangeState(Idle, 1);
                        }
                    }
                    else if (hitinfo2.transform.name == "Pinchos" || hitinfo2.transform.tag == "EnemigoPuerta" || hitinfo2.transform.gameObject.name == "pared_teletransporte")
                    {
                        Sprite.StopAnim();
                        ChangeState(Idle, 1);
                    }
                    else
                    {
                        // Any other hit ahead is ignored, and the enemy keeps aligning to the
                        // surface underneath.
                        mynormal = hitinfo.normal;
                        thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                        thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                    }
                }
                else
                {
                    mynormal = hitinfo.normal;
                    thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                    thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                }
            }
            else{
                Sprite.StopAnim();
                ChangeState(Idle, 1);
            }

            // DIRECTION TO TARGET
            if (Clippox && thisRenderer.isVisible){

                // A squared distance under 600 means closer than about 24.5 units (the square root
                // of 600).
                if((Clippox.position - thisTransform.position).sqrMagnitude < 600){

                    Vector3 toTarget = (Clippox.position - thisTransform.position).normalized;
                    // A dot product above 0.8 puts the player within about 37 degrees of the
                    // walking direction.
                    float targetDot = Vector3.Dot(thisTransform.right * -1, toTarget);
                    // Above 0.2, the player is somewhat below. If z is also between 130 and 200
                    // degrees, the enemy is about upside down on a ceiling and drops through Fall.
                    float targetDot2 = Vector3.Dot(Vector3.up *-1, toTarget);
                    if (targetDot > 0.8f){
                        // Linecast returns true when mask2 geometry lies between them, so the
                        // attack needs a clear line.
                        if (!Physics.Linecast(thisTransform.position, Clippox.position, mask2)){
                            Sprite.StopAnim();
                            ChangeState(Attack, 2);
                        }
                    }

                    if (targetDot2 > 0.2f)
                    {
                        if (thisTransform.eulerAngles.z < 200 && thisTransform.eulerAngles.z > 130)
                        {
                            Sprite.StopAnim();
                            ChangeState(Fall, 2);
                        }
                    }


                    RaycastHit hitinfo2;
                    // A player anywhere to the world right with a clear line also triggers an
                    // attack, turning the enemy to face right first.
                    if (thisTransform.position.x < Clippox.position.x)
                    {
                        if (!Physics.Linecast(thisTransform.position, Clippox.position, out hitinfo2, mask2))
                        {
                            DirectionRight = true;
                            Sprite.StopAnim();
                            ChangeState(Attack, 2);
                        }
                    }
                }
            }
        }
        else
        {
            // Lost the surface: looks down from 2 units left and 4 up, and failing that up from 2
            // units right and 4 below, to grab the edge it just walked off.
            Vector3 newPos2 = new Vector3(thisTransform.position.x - 2, thisTransform.position.y + 4, thisTransform.position.z);
            Vector3 newPos3 = new Vector3(thisTransform.position.x + 2, thisTransform.position.y - 4, thisTransform.position.z);
            // Probe from 2 units behind the walking direction and 4 up, looking down 3 units.
            if (Physics.Raycast(newPos2, Vector3.up * -1, out hitinfo, 3, mask))
            {
                if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                    thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

                    mynormal = hitinfo.normal;
                    thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                    thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                }
                else{
                    Sprite.StopAnim();
                    ChangeState(Idle, 5);
                }
            }
            else if (Physics.Raycast(newPos3, Vector3.up, out hitinfo, 3, mask))
            {
                if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                    thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

                    mynormal = hitinfo.normal;
                    thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                    thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                }
                else{
                    Sprite.StopAnim();
                    ChangeState(Idle, 5);
                }
            }
            else{
                // None of the three probes found a surface, so the enemy idles for 5.
                print("PERO EL RAYCAST NO ESTA EN SU SITIO");
                Sprite.StopAnim();
                ChangeState(Idle, 5);
            }
        }
    }

    // ANDO HACIA LA DERECHA
    void WalkRight()
    {
        // Mirror of Walk toward +right: animation 1 and facing right. The forward wall probe
        // reaches only 1 unit here instead of 2.5.
        if (initialising)
        {
            Sprite.PlayAnim(1);
            DirectionRight = true;
        }

        RaycastHit hitinfo;

        Vector3 newPos = thisTransform.position + thisTransform.right * Time.deltaTime * VelocidadMapli;

        if (Physics.Raycast(newPos, thisTransform.up * -1, out hitinfo, 4, mask))
        {
            thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

                if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                    RaycastHit hitinfo2;
                    if (Physics.Raycast(new Vector3(thisTransform.position.x, thisTransform.position.y - 1, thisTransform.position.z), thisTransform.right, out hitinfo2, 1, mask))
                    {
                        if (hitinfo2.transform.tag == "Suelo" || hitinfo2.transform.tag == "Pared")
                        {
                            if (hitinfo2.transform.gameObject.name != "pared_teletransporte")
                            {
                                mynormal = hitinfo2.normal;
                                thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo2.normal);
                                thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                            }
                            else
                            {
                                Sprite.StopAnim();
                                ChangeState(Idle, 1);
                            }
                        }
                        else if (hitinfo2.transform.tag == "Pinchos" || hitinfo2.transform.tag == "EnemigoPuerta" || hitinfo2.transform.gameObject.name == "pared_teletransporte")
                        {
                            Sprite.StopAnim();
                            ChangeState(Idle, 1);
                        }
                        else
                        {
                            mynormal = hitinfo.normal;
                            thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                            thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                        }
                    }
                    else
                    {
                        mynormal = hitinfo.normal;
                        thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                        thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                    }
                }
                else
                {
                    Sprite.StopAnim();
                    ChangeState(Idle, 1);
                }

            // Same chase tests as Walk, with the forward check along +right. The last test fires
            // when the player is to the world left.
            if (thisRenderer.isVisible){
                // DIRECTION TO TARGET
                if((Clippox.position - thisTransform.position).sqrMagnitude < 600){

                    Vector3 toTarget = (Clippox.position - thisTransform.position).normalized;
                    float targetDot = Vector3.Dot(thisTransform.right, toTarget);
                    float targetDot2 = Vector3.Dot(Vector3.up *-1, toTarget);
                    if (targetDot > 0.8f){
                        if (!Physics.Linecast(thisTransform.position, Clippox.position, mask2))
                        {
                            Sprite.StopAnim();
                            ChangeState(Attack, 2);
                        }
                    }
                    if (targetDot2 > 0.2f)
                    {
                        if (thisTransform.eulerAngles.z < 200 && thisTransform.eulerAngles.z > 130)
                        {
                            Sprite.StopAnim();
                            ChangeState(Fall, 2);
                        }
                    }


                    if (thisTransform.position.x > Clippox.position.x && !Physics.Linecast(thisTransform.position, Clippox.position, mask2))
                    {
                        DirectionRight = false;
                        Sprite.StopAnim();
                        ChangeState(Attack, 2);
                    }
                }
            }
        }
        else
        {
            // Lost-surface probes mirrored: first from 2 right and 4 up looking down, then from 2
            // left and 4 below looking up.
            Vector3 newPos2 = new Vector3(thisTransform.position.x + 2, thisTransform.position.y + 4, thisTransform.position.z);
            Vector3 newPos3 = new Vector3(thisTransform.position.x - 2, thisTransform.position.y - 4, thisTransform.position.z);
            if (Physics.Raycast(newPos2, Vector3.up * -1, out hitinfo, 3, mask))
            {
                if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                    thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

                    mynormal = hitinfo.normal;
                    thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                    thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                }
                else{
                    Sprite.StopAnim();
                    ChangeState(Idle, 5);
                }
            }
            else if (Physics.Raycast(newPos3, Vector3.up, out hitinfo, 3, mask))
            {
                if (hitinfo.transform.tag == "Suelo" || hitinfo.transform.tag == "Pared"){
                    thisTransform.position = hitinfo.point + (hitinfo.normal * 2f);

                    mynormal = hitinfo.normal;
                    thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitinfo.normal);
                    thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                }
                else{
                    Sprite.StopAnim();
                    ChangeState(Idle, 5);
                }
            }
            else
            {
                Sprite.StopAnim();
                ChangeState(Idle, 5);
            }
        }
    }


    // ATACANDO!!! MODO CABEZAZO!
    public override void Attack()
    {
        if (initialising)
        {
            // The windup animation faces the player's side. The enemy turns physical and gets a
            // 150 upward push to hop off the surface.
            if (Clippox.position.x > thisTransform.position.x)
            {
                Sprite.PlayAnim(3);
            }
            else
            {
                Sprite.PlayAnim(2);
            }
            UPSound.PlayOneShot(StartRollingAudio, VolumenEfectos);
            thiscollider.isTrigger = false;
            thisRigid.useGravity = true;
            thisRigid.AddForce(Vector3.up * 150);
        }

        // After a tenth of the state's time, torque is added every frame. Its sign flips with the
        // player's side, so the roll heads toward them.
        if (TimeScale >0.1f){
            thiscollider.isTrigger = false;
            thisRigid.useGravity = true;
            // Preparao... atcchhhhhhhh
            if (Clippox.position.x < thisTransform.position.x)
            {
                thisRigid.AddTorque(Vector3.forward * 30000);
            }
            else
            {
                thisRigid.AddTorque(Vector3.forward * -30000);
            }
        }


        if (TimeScale > .3 && !LaunchAudioPlayed)
        {
            LaunchAudioPlayed = true;
        }

        // Once the full time has passed, the rolling charge continues in Attacking with time 5.
        if (TimeScale > 1)
        {
            ChangeState(Attacking, 5);
            LaunchAudioPlayed = false;
        }
    }

    // OSTIAS AL SUELEH YOH!
    void Attacking()
    {
        if (initialising)
        {
            // Fresh count, so only contacts made during this charge decide when it ends.
            Colisiones = 0;
        }
        // SI ES CONTRA UN PLAYER DA DOS O TRES COLISIONES
        // SI ES CONTRA UNA PARED SE DA CON VARIAS Y SE PARA INMEDIATAMENTE DESPUES
        if ((Colisiones >= 3 && TimeScale > 0.4f) || (TimeScale > 0.2f && rigidbody.angularVelocity.magnitude < 5))
        {
            ChangeState(StopRollingState, 1);
        }

    }

    // PARARSE
    void StopRollingState()
    {
        if (initialising)
        {
            // A wall within 4 units to the world left makes returndirectionright true, which sets
            // negative z torque for the righting roll.
            if (Physics.Raycast(thisTransform.position, Vector3.right * -1, 4, mask))
            {
                returndirectionright = true;
            }
            else
            {
                returndirectionright = false;
            }
        }

        // On screen the enemy lands gradually; off screen it snaps to ground at once further down.
        if (thisRenderer.isVisible){
            RaycastHit hitInfo;
            // Dot products between 0.98 and 1.01 mean the body's up is within about 11 degrees of
            // the ground normal below it.
            if (Physics.Raycast(thisTransform.position, Vector3.up * -1, out hitInfo, 5, mask))
            {
                mynormal = hitInfo.normal;
                float dot = Vector3.Dot(thisTransform.up, mynormal);

                // Si esta un poquito de lado
                if (dot < 1.01f && dot > 0.98f)
                {
                    RaycastHit hitInfo2;
                    // A 2.1-unit ray along the body's down confirms it is resting there. The enemy
                    // then snaps 2 units off the surface and returns to trigger-and-raycast
                    // walking.
                    if (Physics.Raycast(thisTransform.position, thisTransform.up * -1, out hitInfo2, 2.1f, mask))
                    {
                        if (hitInfo.transform.tag == "Suelo" || hitInfo.transform.tag == "Pared"){
                            thisTransform.position = hitInfo2.point + (hitInfo2.normal * 2f);

                            mynormal = hitInfo2.normal;
                            thisTransform.localRotation = Quaternion.FromToRotation(Vector3.up, hitInfo2.normal);
                            thisTransform.eulerAngles = new Vector3(0, 0, thisTransform.eulerAngles.z);
                            thisRigid.useGravity = false;
                            thisRigid.Sleep();
                            thiscollider.isTrigger = true;
                            UPSound.PlayOneShot(StopRollingAudio, VolumenEfectos);
                            if (DirectionRight)
                            {
                                Sprite.PlayAnim(5);
                            }
                            else
                            {
                                Sprite.PlayAnim(4);
                            }
                            // Idle picks the next walk direction from DirectionRight.
                            ChangeState(Idle, 1);
                            jumpbefore = true;
                        }
                    }
                }
                else
                {
                    // Not yet upright. After the state's time, it hops once with 200 up and then
                    // keeps adding torque of 100 every frame until the upright test passes.
                    if (TimeScale > 1)
                    {
                        if (jumpbefore)
                        {
                            thisRigid.AddForce(Vector3.up * 200);
                            jumpbefore = false;
                        }
                        if (returndirectionright)
                        {
                            thisRigid.AddTorque((Vector3.forward * -100));
                        }
                        else
                        {
                            thisRigid.AddTorque((Vector3.forward * 100));
                        }
                    }
                }
            }
            else
            {
                // No ground within 5 units below: the same single hop and steady torque.
                if (TimeScale > 1)
                {
                    if (jumpbefore)
                    {
                        thisRigid.AddForce(Vector3.up * 200);
                        jumpbefore = false;
                    }
                    if (returndirectionright)
                    {
                        thisRigid.AddTorque((Vector3.forward * -100));
                    }
                    else
                    {
                        thisRigid.AddTorque((Vector3.forward * 100));
                    }
                }
            }
        }
        else
        {
            RaycastHit hitInfo;
            // Off screen, any ground within 10 units straight down is enough. The enemy snaps
            // there with rotation zeroed and no landing sound.
            if (Physics.Raycast(thisTransform.position, Vector3.up * -1, out hitInfo, 10, mask))
            {
                thisTransform.position = hitInfo.point + (hitInfo.normal * 2f);

                thisTransform.eulerAngles = new Vector3(0, 0, 0);
                thisRigid.useGravity = false;
                thisRigid.Sleep();
                thiscollider.isTrigger = true;
                if (DirectionRight)
                {
                    Sprite.PlayAnim(5);
                }
                else
                {
                    Sprite.PlayAnim(4);
                }
                ChangeState(Idle, 1);
                jumpbefore = true;
            }
            else
            {
                if (TimeScale > 1)
                {
                    if (jumpbefore)
                    {
                        thisRigid.AddForce(Vector3.up * 200);
                        jumpbefore = false;
                    }
                    if (returndirectionright)
                    {
                        thisRigid.AddTorque((Vector3.forward * -100));
                    }
                    else
                    {
                        thisRigid.AddTorque((Vector3.forward * 100));
                    }
                }
            }
        }
    }

    // No me encuentro muy bien, se me va la cabeeezzAA!!, pos si
    void Fall()
    {
        if (initialising)
        {
            // The count starts fresh so Falling waits for a contact made during this fall.
            Colisiones = 0;
            if (DirectionRight)
            {
                Sprite.PlayAnim(3);
            }
            else
            {
                Sprite.PlayAnim(2);
            }
        }
        // After the state's time, the enemy turns physical with a small torque of 10 and switches
        // to Falling for time 5.
        if(TimeScale > 1){
            thiscollider.isTrigger = false;
            thisRigid.useGravity = true;
            thisRigid.AddTorque(Vector3.forward * 10);
            ChangeState(Falling, 5);
        }
    }

    void Falling()
    {
        // Lands only after at least one contact and once its spin has slowed below 1 rad/s.
        if (Colisiones >= 1)
        {
            if (thisRigid.angularVelocity.magnitude < 1f)
            {
                ChangeState(StopRollingState, 2);
            }
        }
    }


    // TRIGGER CON PLAYER EL PINCHO Y CON EL ARMA PARA MATARLE
    void Triggers()
    {
        ChangeState(Attack, 2);
    }

    /// <summary>
    /// Trigger contacts happen while the collider is a trigger, that is, while walking, idling and
    /// dying.
    /// </summary>
    void OnTriggerEnter(Collider Col)
    {
        if (Col.transform.name == "Pinchos")
        {
            ChangeState(Die, 1);
        }
        else if (Col.transform.tag == "Clippox" && stateAction != Die)
        {
            // Hit codes sent to the player: 23 from above, 22 when the enemy is on the player's
            // left, 21 on the right.
            int thistype = 0;
            // Hit from above (more than 2 units higher): code 23, and the enemy bounces up and
            // toward the player's side; otherwise 21 or 22 by the side the enemy is on.
            if (thisTransform.position.y > Col.transform.position.y + 2)
            {
                thistype = 23;
                thisRigid.AddForce(Vector3.up * 300);
                if (thisTransform.position.x < Col.transform.position.x)
                {
                    thisRigid.AddForce(Vector3.right * 200);
                }
                else
                {
                    thisRigid.AddForce(Vector3.right * -200);
                }
            }
            else
            {
                if (thisTransform.position.x < Col.transform.position.x)
                {
                    thistype = 22;
                }
                else
                {
                    thistype = 21;
                }
            }
            
            // Rate limit: with a last hit at 3.0 s, a contact at 3.4 is dropped and one at 3.6 is
            // sent and becomes the new time.
            if (TiempoEntreGolpes + 0.5f < Time.timeSinceLevelLoad)
            {
                TiempoEntreGolpes = Time.timeSinceLevelLoad;
                Col.transform.gameObject.SendMessage("RecibirGolpeLanzar", thistype);
            }
        }
    }

    /// <summary>
    /// Solid contacts happen while rolling. Each plays the rolling hit sound and adds to
    /// Colisiones.
    /// </summary>
    void OnCollisionEnter(Collision coll) 
    {
        UPSound.PlayOneShot(RollingHitAudio, VolumenEfectos);

        if (coll.transform.gameObject.tag == "Clippox" && stateAction != Die)
        {
            int thistype = 0;
            if (thisTransform.position.y > coll.transform.position.y + 2)
            {
                thistype = 23;
                // From above, the body is put to sleep before a smaller bounce (100 up, 50
                // sideways) than the trigger version.
                thisRigid.Sleep();
                thisRigid.AddForce(Vector3.up * 100);
                if (thisTransform.position.x < coll.transform.position.x)
                {
                    thisRigid.AddForce(Vector3.right * 50);
                }
                else
                {
                    thisRigid.AddForce(Vector3.right * -50);
                }
            }
            else
            {
                if (thisTransform.position.x < coll.transform.position.x)
                {
                    thistype = 22;
                }
                else
                {
                    thistype = 21;
                }
            }

            if (TiempoEntreGolpes + 0.5f < Time.timeSinceLevelLoad)
            {
                TiempoEntreGolpes = Time.timeSinceLevelLoad;
                coll.transform.gameObject.SendMessage("RecibirGolpeLanzar", thistype);
            }
        }
        // Counted for every contact, player or not, after the player handling.
        Colisiones++;
    }


    // UN GOLPECITO
    public void GolpeMagico()
    {
        // Range with integer bounds leaves out the top one, so RN is 1 to 4, one per hit clip.
        int RN = Random.Range(1, 5);
        if (RN == 1)
        {
            UPSound.PlayOneShot(HitAudio1, VolumenEfectos);
        }
        else if (RN == 2)
        {
            UPSound.PlayOneShot(HitAudio2, VolumenEfectos);
        }
        else if (RN == 3)
        {
            UPSound.PlayOneShot(HitAudio3, VolumenEfectos);
        }
        else if (RN == 4)
        {
            UPSound.PlayOneShot(HitAudio4, VolumenEfectos);
        }

        // Takes 2 lives unless already dying, shows the hurt animation (7 or 6 by facing), then
        // dies at 0 or recovers through StopRollingState.
        if (stateAction != Die)
        {
            Vidas -= 2;
            if (DirectionRight)
            {
                Sprite.PlayAnim(7);
            }
            else
            {
                Sprite.PlayAnim(6);
            }

            if (Vidas <= 0)
            {
                ChangeState(Die, 1);
            }
            else
            {
                ChangeState(StopRollingState, 1);
            }
        }

    }

    // ZASCA UN LANZAZO!!!!
    public void Lanzazo()
    {
        // A frozen enemy dies outright after time 0.5. Otherwise it plays a random hit sound and
        // reacts in EstadoLanzazo.
        if (Congelado)
        {
            ChangeState(Die, .5f);
        }
        else
        {
            int RN = Random.Range(1, 5);
            if (RN == 1)
            {
                UPSound.PlayOneShot(HitAudio1, VolumenEfectos);
            }
            else if (RN == 2)
            {
                UPSound.PlayOneShot(HitAudio2, VolumenEfectos);
            }
            else if (RN == 3)
            {
                UPSound.PlayOneShot(HitAudio3, VolumenEfectos);
            }
            else if (RN == 4)
            {
                UPSound.PlayOneShot(HitAudio4, VolumenEfectos);
            }

            if (stateAction != Die)
            {
                ChangeState(EstadoLanzazo, .5f);
            }
        }
    }
    
    public override void EstadoLanzazo()
    {
        if (initialising)
        {
            // One life per spear hit, taken on the first frame. Reaching 0 switches to Die at
            // once.
            Vidas--;
            if (DirectionRight)
            {
                Sprite.PlayAnim(7);
            }
            else
            {
                Sprite.PlayAnim(6);
            }
            if (Vidas <= 0)
            {
                ChangeState(Die, 1);
            }
        }
        // A surviving enemy rights itself through StopRollingState after the state's time.
        if (TimeScale > 1)
        {
            ChangeState(StopRollingState, 1);
        }
    }

    // ONDA CANSADA HAS DIO EL PO?
    public void Rayo()
    {
        // Stuns for time 2; RayStunned then always ends in Die.
        ChangeState(RayStunned, 2);
    }

    // Estoy muy cansao xD
    public override void RayStunned()
    {
        if (initialising)
        {
            Sprite.PlayAnim(3);
            // Physics is halted for the stun animation.
            thisRigid.useGravity = false;
            thisRigid.Sleep();
        }
        if (TimeScale > 1)
        {
            // 4 lives are removed and Die follows, whatever count remains.
            Vidas -= 4;
            ChangeState(Die, 1);
        }
    }

    // DIEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE
    public override void Die()
    {
        if (initialising)
        {
            // Pongo la posicion en Z por delante del jugador
            thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z - 2f);

            Sprite.PlayAnim(8);
            if (Congelado)
            {
                UPSound.PlayOneShot(DieAudioCongelado, VolumenEfectos);
            }
            else
            {
                UPSound.PlayOneShot(DieAudio, VolumenEfectos);
            }
            thisRigid.useGravity = false;
            thisRigid.Sleep();
            thiscollider.isTrigger = true;
            thisTransform.eulerAngles = new Vector3(0, 0, 0);
            // Records the Defeated state under this object's name.
            GameSaveSystem.SaveObjectState(thisTransform.name, SaveObject.States.Defeated);
        }
        // The object is destroyed once the death state's time has passed.
        if (TimeScale > 1)
        {
            Destroy(gameObject);
        }
    }
}
