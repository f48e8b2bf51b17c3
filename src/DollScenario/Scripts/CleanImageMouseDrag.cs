/*
 * Fades this object's Image by 0.004 alpha per drag event. At 0.025 or below, it tells
 * DollScenario the player may exit, lets ExamineWindow close and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CleanImageMouseDrag : MonoBehaviour, IDragHandler {

    private Image ImgSrc;

    void Start()
    {
        ImgSrc = gameObject.GetComponent<Image>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        Color col = ImgSrc.color;

        // From full alpha, it takes 244 drag events to reach 0.025.
        col.a -= 0.004f;
        ImgSrc.color = col;

        if(ImgSrc.color.a <= 0.025f)
        {
            DisableMask();
        }
    }


    void DisableMask()
    {
        DollScenario.Instance.CanExit();
        DollScenario.Instance.close = true;
        ExamineWindow.instance.canClose = true;
        gameObject.SetActive(false);
    }
}
