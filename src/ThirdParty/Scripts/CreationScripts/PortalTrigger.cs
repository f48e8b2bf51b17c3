/*
 * While the player is inside this trigger, eases the camera's background colour toward
 * CameraBgColor. After the player leaves, it eases the colour back to the one the camera had at
 * Start.
 */
using UnityEngine;

public class PortalTrigger : MonoBehaviour
{
    [Header("Color for transitioning the Background")]
    [ColorUsage(true, false, 0f, 0.5f, 0f, 0.5f)]
    public Color CameraBgColor;
    [Header("Time for transitioning the Color")]
    [Range(0,1)]
    public float TransitionTime;

    public Camera MainCamera;

    bool LerpColor;

    Color Default_Color;



    // Use this for initialization
    void Start ()
    {
	    if(!MainCamera)
        {
            // With no camera assigned, it uses the camera tagged MainCamera.
            MainCamera = Camera.main.GetComponent<Camera>();
        }
        // The starting colour is captured once; colour changes made later by other code are not
        // what it returns to.
        Default_Color = MainCamera.backgroundColor;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(LerpColor)
        {
            // Each frame closes TransitionTime × deltaTime of the remaining gap; 0.5 at 60 fps
            // closes about 0.8% per frame. A value of 0 freezes the colour.
            MainCamera.backgroundColor = Color.Lerp(MainCamera.backgroundColor, CameraBgColor, TransitionTime * Time.deltaTime);
        }
        else
        {
            MainCamera.backgroundColor = Color.Lerp(MainCamera.backgroundColor, Default_Color, TransitionTime * Time.deltaTime);
        }
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        Debug.Log("ASDFGH");
        if(obj.tag == "Player")
        {
            LerpColor = true;
        }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        Debug.Log("ASDFGH");
        if(obj.tag == "Player")
        {
            LerpColor = false;
        }
    }
}
