/*
 * Flips the active state of configured GameObjects and can fire a UnityEvent. ToggleObject may run
 * any number of times, while AfterExamination flips its list only on its first call and then
 * clears its own enable flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScenarioTrigger : MonoBehaviour
{
    [Header("Interact Trigger")]
    public bool toggleObjectEnabled;
    public GameObject[] toggleObject;

    [Header("After Examination Trigger")]
    public bool afterExaminationEnabled;
    public GameObject[] afterExaminationObject;

    public bool methodEffect;
    public UnityEvent method;

    public void ToggleObject()
    {
        if (toggleObjectEnabled == true)
        {
            foreach (var obj in toggleObject)
            {
                obj.SetActive(!obj.activeSelf);
            }
        }

        if (methodEffect)
        {
            // Both entry points fire the same event when methodEffect is set, including on later
            // AfterExamination calls.
            method.Invoke();
        }
    }

    public void AfterExamination()
    {
        if (afterExaminationEnabled == true)
        {
            foreach (var obj in afterExaminationObject)
            {
                obj.SetActive(!obj.activeSelf);
            }
        }

        if(methodEffect)
        {
            method.Invoke();
            Debug.Log(name);
        }

        afterExaminationEnabled = false; //makes sure the objects aren't toggled more than once
    }

}
