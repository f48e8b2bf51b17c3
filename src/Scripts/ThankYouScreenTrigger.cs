/*
 * Activates the assigned thank-you screen object when a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class ThankYouScreenTrigger : MonoBehaviour
{
    [Header("Drop The ThankYou Screen Canvas Object Here")]
    public GameObject ThankYouScreenObj;

    private void ShowThankYouScreen()
    {
        ThankYouScreenObj.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            ShowThankYouScreen();
        }
    }

}
