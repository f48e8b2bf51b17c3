/*
 * Drives the player character, reachable by other scripts through the static instance. FixedUpdate
 * turns keyboard axes or touches at the screen edges into horizontal Rigidbody2D velocity and
 * burns stamina according to the resulting speed. Update syncs the child Animator, flips the
 * sprite by velocity sign, and handles the flashlight, paddle and stomp keys. Shared gates such as
 * canMove, canEquipFlashlight, CanInteract and Inventory.instance.CanEnableInventory are cleared
 * and restored by timed coroutines. A touch idle timer starts a looping smoking animation after a
 * random 40 to 80 seconds, and a touch at either screen edge ends it.
 */
using EazyTools.SoundManager;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. DoorScript, Item and ItemInteraction reach the player through this field.
    /// </summary>
    public static PlayerController instance;
    [Header("## DEBUG ##")]
    public bool GodMode;
    #region Movement Settings
    [Header("Mobility")]
    public Rigidbody2D rb;
    /// <summary>
    /// Taken from the first child in OnEnable and used every Update, so that child must carry an
    /// Animator.
    /// </summary>
    Animator anim;
    /// <summary>
    /// Speeds are multiplied by the physics step time. For example, walkingSpeed 200 with a 0.02 s
    /// step gives a velocity of 4, which burns 0.02 stamina per step; above 6 the burn is 0.2.
    /// </summary>
    public float walkingSpeed;
    public float runningSpeed;
    public float LimpingSpeed;
    public bool grounded;
    public bool onSlopeFloor;
    public bool canMove;
    public bool canRun;
    public bool isLimping;
    public bool isTired;
    public bool hasPaddle;
    public bool onlyWalk;
    public bool CanInteract;
    bool canStomp;
    #endregion
    #region Flashlight Settings
    [Header("Flashlight")]
    public GameObject flashlightObject;
    public bool canEquipFlashlight;
    public bool hasFlashlight;
    public bool flashlightEquiped;
    #endregion
    #region Cig Settings
    public bool CanSmoke;
    #endregion

    /// <summary>
    /// The last non-Floor trigger the player is inside. Item.UseItem reads it to pick the target of
    /// a usable item.
    /// </summary>
    public GameObject triggeredObject;
    #region IdleSmokingSettings
    public bool IsIdle;
    /// <summary>
    /// time counts idle seconds against TotalTime, a random threshold from 40 to 80 rerolled by
    /// ResetIdleTime.
    /// </summary>
    float time;
    bool CheckTime;
    float TotalTime;
    #endregion
    #region TouchJoystick 
    float touchDuration;
    Touch touch;
    float CurrentPosY, LastPosY, CurrentPosX, LastPosX;
    float Threshold;
    #endregion

    [HideInInspector]
    public bool checkFloorOffset = true;

    private void Awake() {
        instance = this;
    }
    /// <summary>
    /// Runs every physics step inside any trigger not tagged Floor. The first such contact fades
    /// the Level1 tutorial prompt once by clearing firstTimeInteract.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision) {
        if (collision.tag != "Floor")
        {
            if(Level1Manager.instance && Level1Manager.instance.firstTimeInteract)
            {
                Level1Manager.instance.firstTimeInteract = false;
                Level1Manager.instance.tutorialInteract.GetComponent<Animator>().Play("FadeSlow");
            }
            triggeredObject = collision.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
       
        // Cleared whichever collider is left. With two triggers overlapping, leaving one empties
        // the field until OnTriggerStay2D sets it again.
        triggeredObject = null;
    }
    /// <summary>
    /// Resets the ability flags and rolls the first idle threshold. It subscribes CanInteractAgain
    /// to Dialogue.NormalText, and OnDisable removes that handler.
    /// </summary>
    private void OnEnable() {
        CheckTime = true;
        CanSmoke = true;
        canStomp = true;
        TotalTime = Random.Range(40f, 80f);
        anim = transform.GetChild(0).GetComponent<Animator>();
        Dialogue.NormalText += CanInteractAgain;
    }

    private void OnDisable() {
        Dialogue.NormalText -= CanInteractAgain;
    }

    void Update() {
        // The floor height correction runs only while the player may move.
        if(canMove) {
            RestrictFloorOffset();
        }
        anim.SetBool("Grounded", grounded);
        anim.SetFloat("Speed", Mathf.Abs(rb.velocity.x));
        anim.SetBool("Limping", isLimping);
        // A dead zone: horizontal speed strictly between -0.1 and 0.1 is set to 0 and vertical
        // speed is kept. At exactly 0 neither flip below runs, so the sprite keeps its last
        // facing.
        if(rb.velocity.x < 0.1f) {
            if(rb.velocity.x > -0.1f) {
                ZeroVelocity(true);
            }
        }
        // Facing is stored as the sign of the child's x scale. PaddleSwing reads that sign to aim
        // its linecast.
        if(rb.velocity.x < 0f) {
            transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
        }
        if(rb.velocity.x > 0f) {
            transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        }


        if(Input.GetKeyDown(KeyCode.F) || Input.GetButtonDown("B")) {
            if (canEquipFlashlight && canMove && hasFlashlight && !onlyWalk) {
                StartCoroutine(TriggerFlashLight());
            }
        }
        if(hasPaddle && Input.GetKeyDown(KeyCode.Space) && !onlyWalk) {
            StartCoroutine(PaddleSwing());
        }
        // A stomp needs the current trigger to be named "Zombie_Head". It clears movement,
        // flashlight, inventory and paddle, and Stomp_Scenario later resets only canStomp.
        if(Input.GetKeyDown(KeyCode.S) && triggeredObject && canStomp && triggeredObject.name == "Zombie_Head") {
            canMove = false;
            canEquipFlashlight = false;
            Inventory.instance.CanEnableInventory = false;
            hasPaddle = false;
            if(triggeredObject.name == "Zombie_Head") {
                StartCoroutine(Stomp_Scenario());
            }
        }
            
    }
    IEnumerator EquipFlashlightWhileRunning() {
        yield return new WaitForSeconds(2);
    }
    
    /// <summary>
    /// hasPaddle stays false for 0.7 s so no second swing can start. The swing also freezes
    /// movement and then unfreezes it.
    /// </summary>
    IEnumerator PaddleSwing() {
        hasPaddle = false;
        rb.velocity = Vector2.zero;
        PlayAnimation("James_Paddle_Attack");
        FreezeMovement();
        LayerMask lm = (1 << LayerMask.NameToLayer("AttackObject"));
        // The line runs 3.5 units in the facing direction. For example, at x=10 with scale -1 it
        // ends at x=6.5.
        Vector2 endPos = new Vector2(transform.position.x + 3.5f * transform.GetChild(0).localScale.x, transform.position.y);
        RaycastHit2D hit = Physics2D.Linecast(transform.position, endPos, lm);
        if (hit.transform) {
            // The hit collider must sit two levels below the object carrying PakoAI.
            hit.transform.parent.parent.GetComponent<PakoAI>().GetsHit();
        }
        yield return new WaitForSeconds(0.7f);
        hasPaddle = true;
        UnFreezeMovement();
    }
    void FixedUpdate() {
      // Raw axis values are -1, 0 or 1 for keys, with no smoothing.
      float horizontalMove =   Input.GetAxisRaw("Horizontal");
      
        // && binds before ||, so this reads canMove || (IsIdle && touching). That lets a touch end
        // smoking while canMove is false.
        if(canMove || IsIdle && Input.touchCount > 0) {
            if(isLimping) {
                rb.velocity = new Vector2(horizontalMove * LimpingSpeed * Time.fixedDeltaTime , rb.velocity.y);
            }
            else if(Input.GetKey(KeyCode.LeftShift) || Input.GetAxis("Sprint") == 1f) {
                if(canRun && !isTired && !isLimping && !onlyWalk) {
                    rb.velocity = new Vector2(horizontalMove * runningSpeed * Time.fixedDeltaTime , rb.velocity.y);
                }
                else {
                    rb.velocity = new Vector2(horizontalMove * walkingSpeed * Time.fixedDeltaTime , rb.velocity.y);
                }

            }
            else {
                rb.velocity = new Vector2(horizontalMove * walkingSpeed * Time.fixedDeltaTime , rb.velocity.y);
            }
            // Keyboard stamina is skipped while touching because the touch branch burns its own.
            // Speeds of exactly 6, or 2 and below, burn nothing.
            if (!GodMode && Input.touchCount == 0) {
                if (Mathf.Abs(rb.velocity.x) > 6)
                {
                    StaminaScript.instance.BurnStamina(0.2f);
                }
                else if (Mathf.Abs(rb.velocity.x) < 6)
                {
                    if (Mathf.Abs(rb.velocity.x) > 2)
                    {
                        StaminaScript.instance.BurnStamina(0.02f);
                    }
                }
            }
            
            if (Input.touchCount > 0) {
                touchDuration += Time.deltaTime;
                touch = Input.GetTouch(0);
                //ignore top part of the screen

                if (Input.GetTouch(0).position.y > Screen.height / 5)
                {

                    // Only touches above the lowest fifth of the screen count, since touch y rises
                    // from the bottom. On a 1080-wide screen, x above 864 moves right, x below 216
                    // moves left, and the middle band counts idle time.
                    if (Input.GetTouch(0).position.x > Screen.width - (Screen.width / 5 ) && touch.phase != TouchPhase.Ended)
                    {
                        // A movement touch during examining, flashlight use or smoking restarts
                        // the idle timer and stops any smoking.
                        if (ExamineWindow.instance.windowOn || flashlightEquiped || IsIdle)
                        {
                            ResetIdleTime();

                            if (IsIdle)
                            {
                                EndSmoking();
                            }
                        }
                        float horizontalMove2 = 1;
                        // A single tap walks, or limps when limping. A double tap runs only when
                        // running is allowed; otherwise the velocity set by the keyboard branch
                        // above stays. Time.deltaTime inside FixedUpdate equals the fixed step.
                        if (touch.tapCount == 1)
                        {
                            if (isLimping)
                            {
                                rb.velocity = new Vector2(horizontalMove2 * LimpingSpeed * Time.deltaTime, rb.velocity.y);
                            }
                            else
                            {
                                rb.velocity = new Vector2(horizontalMove2 * walkingSpeed * Time.deltaTime, rb.velocity.y);
                            }
                        }
                        else if (touch.tapCount == 2 && canRun && !isTired && !isLimping)
                        {
                            rb.velocity = new Vector2(horizontalMove2 * runningSpeed * Time.deltaTime, rb.velocity.y);
                        }

                    }
                    else if (Input.GetTouch(0).position.x < Screen.width / 5 && touch.phase != TouchPhase.Ended)
                    {
                        if (ExamineWindow.instance.windowOn || flashlightEquiped || IsIdle)
                        {
                            ResetIdleTime();

                            if (IsIdle)
                            {
                                EndSmoking();
                            }
                        }
                        float horizontalMove3 = -1;
                        if (touch.tapCount == 1)
                        {
                            if (isLimping)
                            {
                                rb.velocity = new Vector2(horizontalMove3 * LimpingSpeed * Time.deltaTime, rb.velocity.y);
                            }
                            else
                            {
                                rb.velocity = new Vector2(horizontalMove3 * walkingSpeed * Time.deltaTime, rb.velocity.y);
                            }
                        }
                        else if (touch.tapCount == 2 && canRun && !isTired && !isLimping)
                        {
                            rb.velocity = new Vector2(horizontalMove3 * runningSpeed * Time.deltaTime, rb.velocity.y);
                        }
                    }
                    else if (CheckTime && !IsIdle && canMove && CanSmoke)
                    {
                        // Idle time builds only while a touch rests in the middle band and smoking
                        // is allowed.
                        CheckIdle();
                    }

                    
                }
                if (!GodMode) {
                    Debug.Log(rb.velocity.x);
                    if (Mathf.Abs(rb.velocity.x) > 6)
                    {
                        StaminaScript.instance.BurnStamina(0.2f);
                    }
                    else if (Mathf.Abs(rb.velocity.x) < 6)
                    {
                        if (Mathf.Abs(rb.velocity.x) > 2)
                        {
                            StaminaScript.instance.BurnStamina(0.02f);
                        }
                    }
                }
            }
            else if (horizontalMove == 0) {
                // With no touch and no horizontal key, both axes are zeroed, including vertical
                // speed.
                ZeroVelocity();
            }
        }
       
    }
    /// <summary>
    /// Casts 5 units down against layer 15 only. If the hit is more than 2.2 away, y eases toward
    /// hit+2. For example, a hit at y=0 with the player at y=3 targets y=2, and at 60 fps moves
    /// about a third of the gap per frame.
    /// </summary>
    void RestrictFloorOffset() {
        int mask = 1 << 15;
        RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 5f, mask);
        if(hit.collider != null) {
            Debug.DrawLine(transform.position, hit.point);
            float distance = Vector2.Distance(transform.position, hit.point);
            if(distance > 2.2f) {
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, hit.point.y + 2f , transform.position.z), Time.deltaTime * 20f);
            }
        }
    }
    /// <summary>
    /// With onlyX, vertical speed is kept so falling and jumping continue.
    /// </summary>
    public void ZeroVelocity(bool onlyX = false) {
        if(onlyX) {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
        else {
            rb.velocity = Vector2.zero;
        }
    }
    /// <summary>
    /// Stops the player and leaves canMove false and isTired true, which also blocks running.
    /// </summary>
    public void GetTired() {
        ZeroVelocity(false);
        canMove = false;
        isTired = true;
        PlayAnimation("James_Getting_Tired");
    }
    /// <summary>
    /// Shows the heal effect from a child that must be named "James_Heal_Effect".
    /// </summary>
    public void HealJames() {
        isLimping = false;
        canRun = true;
        anim.SetBool("Limping", isLimping);
        transform.Find("James_Heal_Effect").gameObject.SetActive(true);
    }
     public void DamageJames() {
        isLimping = true;
        canRun = false;
        anim.SetBool("Limping", isLimping);
    }
    public void PickupFlashLight() {
        hasFlashlight = true;
    }
    public void FlashLightFlicker() {
        flashlightObject.GetComponent<Animator>().Play("FlashlightFlicker");
    }
    public void CanMove() {
        canMove = true;
    }
    /// <summary>
    /// Below speed 6 the player is stopped and locked for 0.9 s; otherwise it keeps moving and
    /// waits 0.5 s. Equipping turns the light on after the wait. Removing turns it off at once and
    /// resets its local position to (4,0,0), then waits. flashlightEquiped flips only at the end,
    /// and canMove is restored only if this coroutine cleared it.
    /// </summary>
    IEnumerator TriggerFlashLight() {
        bool WasRunning = false;
        canEquipFlashlight = false;
        float waitTime;
        if(Mathf.Abs(rb.velocity.x) < 6f) {
            canMove = false;
            ZeroVelocity(false);
            waitTime = 0.9f;
        }
        else {
            waitTime = 0.5f;
            WasRunning = true;
        }
        Inventory.instance.CanEnableInventory = false;
        if(!flashlightEquiped) {
            PlayAnimation("Flashlight_Equip");
            yield return new WaitForSeconds(waitTime);
            JamesSFXs.instance.PlayToggleFlashlight();
            flashlightObject.SetActive(true);
        }
        else {
            PlayAnimation("Flashlight_Remove");
            JamesSFXs.instance.PlayToggleFlashlight();
            flashlightObject.SetActive(false);
            flashlightObject.transform.localPosition = new Vector3(4f, 0, 0);
            yield return new WaitForSeconds(waitTime);

        }
        
        Inventory.instance.CanEnableInventory = true;
        flashlightEquiped = !flashlightEquiped;

        if (!WasRunning) {
            CanMove();
        }
        canEquipFlashlight = true;
    }
    public void PlayAnimation(string an) {
        anim.Play(an);
    }
    void CanInteractAgain() {
        // Runs on Dialogue.NormalText. It re-arms the current trigger's dialogue and gives
        // movement back when that trigger is marked important.
        if (!triggeredObject) return;
        if(triggeredObject.GetComponent<DialogueObjectTrigger>()) 
        {
            triggeredObject.GetComponent<DialogueObjectTrigger>().CanInteract();
            if (triggeredObject.GetComponent<DialogueObjectTrigger>().importantTrigger) {
                canMove = true;
            }
        }
    }
    /// <summary>
    /// Adds the step time each call. Past the threshold it either removes the flashlight first or
    /// starts smoking and rerolls the threshold.
    /// </summary>
    void CheckIdle() {
        time += 1 * Time.deltaTime;
        if(time > TotalTime) {
            if(flashlightEquiped) {
                StartCoroutine(DeEquipFlashLightBeforeSmoking());
            }
            else {
                StartSmoking();
                ResetIdleTime();
            }
        }
    }
    void ResetIdleTime() {
        time = 0;
        TotalTime = Random.Range(40f, 80f);
    }
    /// <summary>
    /// Smoking locks interaction, flashlight, movement and inventory until the throw animation in
    /// CigThrowDelay finishes.
    /// </summary>
    void StartSmoking() {
        CanInteract = false;
        canEquipFlashlight = false;
        canMove = false;
        Inventory.instance.CanEnableInventory = false;
        IsIdle = true;
        PlayAnimation("James_Ligting_Cig");
        StartCoroutine(SmokingLoop());
    }
    void EndSmoking() {
        PlayAnimation("James_Throwing_Cig");
        IsIdle = false;
        StartCoroutine(CigThrowDelay());
    }
    IEnumerator CigThrowDelay() {
        // Waits one short step so the throw state is current before its length is read. After the
        // clip ends it restores all four flags.
        yield return new WaitForSeconds(0.01f);
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
        canEquipFlashlight = true;
        Inventory.instance.CanEnableInventory = true;
        canMove = true;
        CanInteract =true;
    }
    /// <summary>
    /// While IsIdle stays true, a new coroutine restarts "James_Smoking" from its first frame every
    /// 12 seconds.
    /// </summary>
    IEnumerator SmokingLoop() {
        yield return new WaitForSeconds(12f);
        if(IsIdle) {
            anim.Play("James_Smoking", 0, 0f);
            StartCoroutine(SmokingLoop());
        }
        else {
            StopCoroutine(SmokingLoop());
        }
    }
    IEnumerator DeEquipFlashLightBeforeSmoking() {
        // The timer is reset first so CheckIdle doesn't start this again while the flashlight
        // removal plays. Smoking begins after that animation's length.
        ResetIdleTime();
        StartCoroutine(TriggerFlashLight());
        yield return new WaitForSeconds(0.01f);
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
        StartSmoking();
    }
    /// <summary>
    /// Clears movement, flashlight and inventory. The flags are read only for the checks shown
    /// here.
    /// </summary>
    public void FreezeMovement() {
        canMove = false;
        if(canEquipFlashlight) {
            canEquipFlashlight = false;
        }
        if(Inventory.instance.CanEnableInventory) {
            Inventory.instance.CanEnableInventory = false;
        }
    }
    /// <summary>
    /// Inverts the flashlight and inventory flags instead of setting them. After FreezeMovement
    /// cleared both, this sets both to true.
    /// </summary>
    public void UnFreezeMovement() {
        canMove = true;
        if(canEquipFlashlight) {
            canEquipFlashlight = false;
        }else {
            canEquipFlashlight = true;
        }
        if(Inventory.instance.CanEnableInventory) {
            Inventory.instance.CanEnableInventory = false;
        }else {
            Inventory.instance.CanEnableInventory = true;
        }
    }
    public void ForceDeActiveFlashLight() {
        // Turns the light off only if it is active in the hierarchy, with no animation or sound,
        // and marks it unequipped.
        if (flashlightObject.activeInHierarchy)
        {
            flashlightObject.SetActive(false);
            flashlightEquiped = false;
        }
    }
    /// <summary>
    /// Each stomp activates the first inactive child among the first three of "Blood_Screen". For
    /// example, with children 0 and 1 active it activates 2 and shows the thank-you screen.
    /// canStomp blocks another stomp for 2 seconds.
    /// </summary>
    IEnumerator Stomp_Scenario() {
        canStomp = false;
        PlayAnimation("James_Stomp");
        GameObject obj = GameObject.Find("Blood_Screen");
        for (int i = 0; i < 3; i++)
        {
            if (!obj.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                obj.transform.GetChild(i).gameObject.SetActive(true);
                if(i == 2) {
                    Level1Manager.instance.ShowThankYouScreen();
                }
                break;
            }
        }

        yield return new WaitForSeconds(2f);
        canStomp = true;
    }
    /// <summary>
    /// The on-screen button version uses the same conditions as the F key.
    /// </summary>
    public void EquipFlashLightMobile() {
        if (canEquipFlashlight && canMove && hasFlashlight && !onlyWalk)
        {
            StartCoroutine(TriggerFlashLight());
        }
    }
    public void SwingPaddleMobile() {
        // Same conditions as the Space key path.
        if (hasPaddle && !onlyWalk)
        {
            StartCoroutine(PaddleSwing());
        }
    }
}
