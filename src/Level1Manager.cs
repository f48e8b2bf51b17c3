/*
 * Runs level one's opening and tutorial prompts. Start picks one of two paths. The tutorial path
 * limps the player and waits for StartGameTransistion to hand over control. The direct path
 * enables the follow camera and the player's abilities at once. The other public methods each
 * start a short delay coroutine that fades in a tutorial sprite, loads a scene, replays the
 * stand-up sequence or shows the thank-you screen.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level1Manager : MonoBehaviour
{
    public static Level1Manager instance;
    GameObject mainCam;
    PlayerController player;

    [Header("Starting Scenario Items")]
    public GameObject chapter_title;
    public GameObject waterDripParticle;
    public GameObject jamesIllumination;
    public GameObject tutorialFlashLight,
        tutorialInteract,
        tutorialMovement,
        tutorialInventory,
        tutorialPaddle,
        tutorialStomp,
        tutorial,
        ThankYouScreen;

    [Header("Enable starting animation #DEBUG#")]
    public bool startAnimation;
    private const string startText = "Argh, my leg hurts… What a fall. It was so dark, I didn’t see the broken floor. I need to find my way out of this place.";
    public bool firstTimeInteract = true;

    void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        mainCam = Camera.main.transform.gameObject;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        // The opening runs only when the debug flag is on and no scenario is stored;
        // PakoChasingSolution stores "Woods" or "Lake" before reloading, so a reload after a catch
        // goes to the direct start.
        if (startAnimation && DontDestroy.Instance.Scenario == string.Empty)
        {
            tutorial.SetActive(true);

            // Sets the limp both on the player's first-child Animator and on the controller flag.
            GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).GetComponent<Animator>().SetBool("isLimping", true);
            PlayerController.instance.isLimping = true;
        }
        else
        {
            // Skips the intro: the camera Animator is turned off and ProCamera2D turned on so the
            // camera follows the player at once.
            mainCam.GetComponent<Animator>().enabled = false;
            mainCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;

            player.canMove = true;
            player.canEquipFlashlight = true;
            player.hasFlashlight = true;
            player.CanInteract = true;

            chapter_title.SetActive(true);
        }
    }

    #region Start Animation
    /// <summary>
    /// Both public entry points start the same transition.
    /// </summary>
    public void StartGameAnimation()
    {
        StartCoroutine(StartGameTransistion());
    }
    public void StartGameTutorial()
    {
        StartCoroutine(StartGameTransistion());
    }
    IEnumerator StartGameTransistion()
    {
        // Places the camera at (0, 10, -10) before its Animator is enabled.
        mainCam.transform.position = new Vector3(0, 10, -10);
        mainCam.GetComponent<Animator>().enabled = true;

        player.canMove = false;
        player.canEquipFlashlight = false;

        player.isLimping = true;
        player.PlayAnimation("Laying_Down");


        // Timeline from here: water drip at 5 s, stand-up and follow camera at 9 s, title at 10 s,
        // illumination fade at 13 s, control returned at 14 s.
        yield return new WaitForSeconds(5);
        waterDripParticle.GetComponent<ParticleSystem>().Play();

        yield return new WaitForSeconds(4);
        player.PlayAnimation("Stand_Up");

        mainCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = true;
        // Reset re-centres ProCamera2D on its targets after the animated camera move.
        mainCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().Reset();

        yield return new WaitForSeconds(1);
        chapter_title.SetActive(true);

        yield return new WaitForSeconds(3);


        jamesIllumination.GetComponent<Animator>().Play("FadeIn");

        yield return new WaitForSeconds(1);
        // The camera Animator is turned off only after ProCamera2D is already running, which
        // leaves the follow camera in control.
        mainCam.GetComponent<Animator>().enabled = false;

        player.canMove = true;
        Inventory.instance.CanEnableInventory = true;

        player.canEquipFlashlight = true;
        Dialogue.instance.ShowText(startText, DialougeType.None);
        firstTimeInteract = true;
    }
    #endregion
    public void TriggerFlashLightDemoSprite()
    {
        StartCoroutine(TutorialFlashLightDelay());
    }
    /// <summary>
    /// Each tutorial prompt waits a fixed delay before its FadeSlow animation: 2 s for flashlight
    /// and paddle, 1 s for stomp, 6 s for movement, 1.5 s for inventory.
    /// </summary>
    IEnumerator TutorialFlashLightDelay()
    {
        yield return new WaitForSeconds(2);
        tutorialFlashLight.GetComponent<Animator>().Play("FadeSlow");
    }

    #region Paddle demo
    public void TriggerPaddleDemoSprite()
    {
        StartCoroutine(TutorialPaddleDelay());
    }
    IEnumerator TutorialPaddleDelay()
    {
        yield return new WaitForSeconds(2);
        tutorialPaddle.GetComponent<Animator>().Play("FadeSlow");
    }
    #endregion

    #region Stomp Demo
    public void TriggerStompDemoSprite()
    {
        StartCoroutine(TutorialStompDelay());
    }
    IEnumerator TutorialStompDelay()
    {
        yield return new WaitForSeconds(1);
        tutorialStomp.GetComponent<Animator>().Play("FadeSlow");
    }
    #endregion

    #region movement
    IEnumerator TutorialMovementDelay()
    {
        yield return new WaitForSeconds(6);
        tutorialMovement.GetComponent<Animator>().Play("FadeSlow");
    }
    public void TriggerMovementDemoSprite()
    {
        StartCoroutine(TutorialMovementDelay());
    }
    #endregion

    #region inventory
    IEnumerator TutorialInventoryDelay()
    {
        yield return new WaitForSeconds(1.5f);
        tutorialInventory.GetComponent<Animator>().Play("FadeSlow");
    }
    public void TriggerInventoryDemoSprite()
    {
        StartCoroutine(TutorialInventoryDelay());
    }
    #endregion

    public void ChangeScene(string scene)
    {
        StartCoroutine(ChangeSceneDelay(scene));
    }
    IEnumerator ChangeSceneDelay(string scene)
    {
        // Waits 0.6 s, then loads the scene by the given name.
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene(scene);
    }

    #region Scenarios
    #region woods
    public void JamesSpawned()
    {
        StartCoroutine(JamesSpawnedDelay());
    }
    IEnumerator JamesSpawnedDelay()
    {
        // The tiny wait pushes the lock past the current frame; the player then stays locked for
        // 10 s in total: 4 s lying down, 6 s after standing.
        yield return new WaitForSeconds(0.001f);
        player.canMove = false;
        player.canEquipFlashlight = false;

        player.PlayAnimation("Laying_Down");
        yield return new WaitForSeconds(4);

        player.PlayAnimation("Stand_Up");

        yield return new WaitForSeconds(6);

        player.canMove = true;
        player.canEquipFlashlight = true;
    }
    #endregion
    #endregion

    public void ShowThankYouScreen()
    {
        StartCoroutine(ThanksScreenDelay());
    }
    IEnumerator ThanksScreenDelay()
    {
        // Shows the thank-you screen after 3 s.
        yield return new WaitForSeconds(3);
        ThankYouScreen.SetActive(true);
    }
}
