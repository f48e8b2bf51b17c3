/*
 * Runs a side-scrolling enemy on pakoOBJ. It patrols the points list, pausing two seconds at each,
 * and chases once a horizontal linecast along its facing direction hits something on detectLayers.
 * Sensing runs in Update and movement in FixedUpdate; isActive gates both, and isMoving pauses
 * movement alone. Coming within 2.5 units of the Player-tagged object starts KillJames, which
 * freezes everything, fades out, sets a scenario in DontDestroy from the enemy's name and reloads
 * the scene. GetsHit lowers health and plays the hurt and death animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PakoAI : MonoBehaviour
{
    #region non-public
    private bool spotPlayer;
    private bool manualMove;
    [SerializeField] private int health;
    #endregion
    /// <summary>
    /// Visited in order, wrapping back to index 0 after the last.
    /// </summary>
    [HideInInspector] public List<Transform> points;
    private int destinationPoint;
    private RaycastHit2D hit;
    /// <summary>
    /// +1 facing right, -1 facing left; it is 0 until the first move, which gives CheckForPlayer a
    /// zero-length line.
    /// </summary>
    private int dirSign;

    [Header("Constant Fields")]
    public Transform pakoOBJ;
    public Transform waypointsOBJ;
    public float extraRange;
    /// <summary>
    /// Chase speed: reset to MoveSpeed while the player is unseen and ramped toward RunSpeed while
    /// seen.
    /// </summary>
    private float dynamicSpeed;
    public LayerMask detectLayers;
    public bool isActive = true;
    private bool isMoving = true;

    [Header("Dynamic Fields")]
    public float MoveSpeed = 2;
    public float RunSpeed = 4;

    void Start()
    {
        dynamicSpeed = MoveSpeed;
    }
    void OnDrawGizmos()
    {
        if (points.Count == 0) { return; }

        if (!pakoOBJ || !waypointsOBJ) { return; }
        Gizmos.color = Color.yellow;
        foreach (Transform p in points)
        {
            // Stops drawing at the first empty slot.
            if (!p) { break; }
            Gizmos.DrawLine(pakoOBJ.position, p.position);
        }
    }
	
	void Update ()
    {
        if (Input.GetKeyDown("q")) { ManualMove(); }
        if (isActive) { CheckForPlayer(); }
        if (manualMove) { pakoOBJ.transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime, Space.World); }
    }

    void FixedUpdate()
    {
        if (isMoving && isActive)
        {
            if (spotPlayer) { MoveTowardsPlayer(); }
            else { MoveTowardsPoints(); }
        }
    }

    void MoveTowardsPoints()
    {
        Vector3 dir;
        if (points[destinationPoint].position.x > pakoOBJ.transform.position.x) 
        {
            dirSign = 1;
            // The child's x scale is -dirSign: -1 when heading right, 1 when heading left.
            pakoOBJ.transform.GetChild(0).transform.localScale = new Vector3(-dirSign, 1, 1); 
            dir = transform.right; 
        }
        else { dirSign = -1; pakoOBJ.transform.GetChild(0).transform.localScale = new Vector3(-dirSign, 1, 1); dir = -transform.right; }

        // 0.2 units is the arrival tolerance; any closer and the patrol advances.
        if (Vector3.Distance(pakoOBJ.transform.position, points[destinationPoint].position) > 0.2f)
        {
            PlayAnimation("Walk");
            pakoOBJ.transform.Translate(MoveSpeed * dir * Time.fixedDeltaTime);
        }
        else
        {
            StartCoroutine(NextPoint());
        }
    }

    void MoveTowardsPlayer()
    {
        Vector3 dir;
        if (GameObject.FindGameObjectWithTag("Player").transform.position.x > pakoOBJ.transform.position.x)
        {
            dirSign = 1;
            pakoOBJ.transform.GetChild(0).transform.localScale = new Vector3(-dirSign, 1, 1);
            dir = transform.right;
        }
        else { dirSign = -1; pakoOBJ.transform.GetChild(0).transform.localScale = new Vector3(-dirSign, 1, 1); dir = -transform.right; }

        // The chase continues until within 2.5 units of the player.
        if (Vector3.Distance(pakoOBJ.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) > 2.5f)
        {
            PlayAnimation("Run");
            pakoOBJ.transform.Translate(dynamicSpeed * dir * Time.fixedDeltaTime);
        }
        else
        {
            StartCoroutine(KillJames());
        }
    }

    IEnumerator KillJames()
    {
        // Cleared before the first yield, so FixedUpdate stops calling MoveTowardsPlayer and the
        // kill starts only once.
        isActive = false;
        isMoving = false;
        PlayerController.instance.enabled = false;
        PlayerController.instance.transform.GetChild(0).gameObject.SetActive(false);

        PlayAnimation("Kill");
        yield return new WaitForSeconds(3);
        GameObject.Find("DefaultFadeScreen").GetComponent<Animator>().Play("FadeInFast");
        yield return new WaitForSeconds(2);

        // A name containing Pako wins over Zombie; any other name leaves Scenario unchanged before
        // the reload.
        if(pakoOBJ.name.Contains("Pako")) { DontDestroy.Instance.Scenario = "Woods"; }
        else if (pakoOBJ.name.Contains("Zombie")) { DontDestroy.Instance.Scenario = "Lake"; } 


        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    IEnumerator NextPoint()
    {
        // isMoving stays false through the 2 s pause so FixedUpdate does not start another
        // NextPoint.
        isMoving = false;
        PlayAnimation("Idle");
        if (destinationPoint + 1 == points.Count) { destinationPoint = 0; }
        else { destinationPoint += 1; }

        yield return new WaitForSeconds(2);
        isMoving = true;
    }

    void CheckForPlayer()
    {
        Vector2 start = pakoOBJ.transform.position;
        Vector2 end;
        if (!spotPlayer) { end = new Vector2(start.x + (6 + extraRange) * dirSign, start.y); Debug.DrawLine(start, end, Color.green); }
        else
        {
            // Once the player is spotted, the sight line grows to 14 units and dynamicSpeed climbs
            // by 0.08 per Update frame up to RunSpeed; going from 2 to 4 takes 25 frames.
            end = new Vector2(start.x + 14 * dirSign, start.y); Debug.DrawLine(start, end, Color.red);
            //accelerate dynamicSpeed

            if (dynamicSpeed >= RunSpeed) { dynamicSpeed = RunSpeed; }
            else { dynamicSpeed += 0.08f; }

        }
        hit = Physics2D.Linecast(start, end, detectLayers);

        if (hit.transform)
        {
            spotPlayer = true;
            // Cancels a running NextPoint pause, and any other coroutine on this component, so the
            // chase begins at once; isMoving is forced back on for the same reason.
            StopAllCoroutines();
            isMoving = true;
        }
        else 
        {
            spotPlayer = false;
            dynamicSpeed = MoveSpeed;
        }
    }

    public void PlayAnimation(string anim) 
    {
        pakoOBJ.transform.GetChild(0).GetComponent<Animator>().Play(anim); 
    }

    public void Activate(bool ac) 
    {
        isActive = ac;
        isMoving = ac;
        // Deactivating also ends manual movement; activating leaves it unchanged.
        if (!ac) { manualMove = ac; }
    }

    public void ManualMove() { Activate(false); manualMove = true; }

    public void GetsHit()
    {
        // Already dead: further hits are ignored.
        if (health == 0){return;}

        health -= 1;
        // Only reaching 1 or 0 plays an animation; from 2, the first hit plays LoseHealth and the
        // second Die, while higher values just decrement.
        switch (health)
        {
            case 1:
                StartCoroutine(GetsHitDelay("LoseHealth", false));
                break;
            case 0:
                StartCoroutine(GetsHitDelay("Die", true));
                // Gravity off and collider disabled, so the body neither falls nor collides.
                pakoOBJ.transform.GetChild(0).GetComponent<Rigidbody2D>().gravityScale = 0;
                pakoOBJ.transform.GetChild(0).GetComponent<Collider2D>().enabled = false;
                break;
        }
    }

    IEnumerator GetsHitDelay(string anim, bool dead)
    {
        isActive = false;

        yield return new WaitForSeconds(0.3f);
        PlayAnimation(anim);

        // After death the enemy stays inactive.
        if (dead) { yield break; }

        yield return new WaitForSeconds(1);
        // Back to active only if still alive.
        isActive = health > 0;
    }
}
