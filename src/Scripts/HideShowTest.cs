/*
 * Pressing A hides one object and shows another, and reports each with its new active state to the
 * scene's GameDataController.
 */
using UnityEngine;

public class HideShowTest : MonoBehaviour
{
    public GameObject hide;
    public GameObject show;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            hide.SetActive(false);
            FindObjectOfType<GameDataController>().AddObject(hide, false);
            show.SetActive(true);
            FindObjectOfType<GameDataController>().AddObject(show, true);
        }
    }
}
