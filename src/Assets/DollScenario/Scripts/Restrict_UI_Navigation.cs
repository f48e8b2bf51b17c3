/*
 * Gives a Slider or Button on this object fixed keyboard and gamepad navigation targets at
 * startup. Start reads the current Navigation from whichever selectable is present and switches it
 * to Explicit mode. It then fills in left, down, right and up from the assigned objects, taking a
 * Button on each target before a Slider. Navigation is a struct, so each change takes effect only
 * once it is written back to the owning component.
 */
using UnityEngine;
using UnityEngine.UI;


public class Restrict_UI_Navigation : MonoBehaviour {
    private Slider slr;
    private Button btn;
    public GameObject OnLeftObject;
    public GameObject OnDownObject;
    public GameObject OnRightObject;
    public GameObject OnUpObject;
    /// <summary>
    /// A copy of the selectable's navigation settings; edits reach the UI only when assigned back.
    /// </summary>
    Navigation nav;

    // Use this for initialization
    void Start()
    {
        // The Slider is checked first, so an object with both components only gets the Slider's
        // navigation.
        if (GetComponent<Slider>())
        {
            slr = GetComponent<Slider>();
            nav = slr.navigation;
        }
        else if (GetComponent<Button>())
        {
            btn = GetComponent<Button>();
            nav = btn.navigation;
        }

        // If neither component is found, nav stays a default struct and is never written back.
        // Directions left unassigned keep whatever targets the component already had.
        nav.mode = Navigation.Mode.Explicit;

        if (OnLeftObject)
        {
            // A target with neither a Button nor a Slider is ignored, and that direction stays as
            // it was.
            if (OnLeftObject.GetComponent<Button>())
            {
                nav.selectOnLeft = OnLeftObject.GetComponent<Button>();
                // The write-back is repeated after every direction, and each one carries all the
                // directions set so far.
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
            else if (OnLeftObject.GetComponent<Slider>())
            {
                nav.selectOnLeft = OnLeftObject.GetComponent<Slider>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
        }

        if (OnDownObject)
        {
            if (OnDownObject.GetComponent<Button>())
            {
                nav.selectOnDown = OnDownObject.GetComponent<Button>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
            else if (OnDownObject.GetComponent<Slider>())
            {
                nav.selectOnDown = OnDownObject.GetComponent<Slider>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
        }

        if (OnRightObject)
        {
            Debug.Log("1");
            if (OnRightObject.GetComponent<Button>())
            {
                Debug.Log("2");
                nav.selectOnRight = OnRightObject.GetComponent<Button>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
            else if (OnRightObject.GetComponent<Slider>())
            {

                Debug.Log("2");
                nav.selectOnRight = OnRightObject.GetComponent<Slider>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
        }

        if (OnUpObject)
        {
            if (OnUpObject.GetComponent<Button>())
            {
                nav.selectOnUp = OnUpObject.GetComponent<Button>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
            else if (OnUpObject.GetComponent<Slider>())
            {
                nav.selectOnUp = OnUpObject.GetComponent<Slider>();
                if (slr)
                {
                    slr.navigation = nav;
                }
                else if (btn)
                {
                    btn.navigation = nav;
                }
            }
        }
    }
}
