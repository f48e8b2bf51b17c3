/*
 * Shows one randomly chosen line of text on a TextMesh, in the language saved in PlayerPrefs,
 * starting invisible at a low height. Other scripts set CanFadeIn to drift it up to a middle
 * height while fading in. They then set CanFadeOut to fade it away while moving back down or
 * further up, depending on GoUp. GoUp starts true and is flipped after each cycle, so successive
 * fade-outs alternate direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animate_Text : MonoBehaviour {

    public bool textTrigger;
    [TextArea]
    public List<string> textsEN;
    [TextArea]
    public List<string> textsSP;
    [TextArea]
    public List<string> textsDU;

    private TextMesh Text_Mesh;

    [HideInInspector]
    public bool CanFadeIn;
    [HideInInspector]
    public bool CanFadeOut;

    private Vector3 StartPoint;
    private Vector3 MidPoint;
    private Vector3 EndPoint;

    public Color Alpha1_Color;
    public Color Alpha0_Color;
    [HideInInspector]
    private Color tempcolor;

    public bool GoUp;

    private float timeLerped;
    private float timeToLerp = 50f;


    // Use this for initialization
    void Start ()
    {
        Text_Mesh = GetComponent<TextMesh>();

        // Both colours start from the mesh's own colour and differ only in alpha, so fading never
        // shifts the hue.
        Alpha1_Color = Text_Mesh.color;
        Alpha0_Color = Text_Mesh.color;
        Alpha0_Color.a = 0;
        Text_Mesh.color = Alpha0_Color;
        

        // The three heights are fixed local y values of -1, 8 and 11, while x and z keep the
        // placed position; the text is snapped to the bottom height at once.
        StartPoint = transform.localPosition;
        StartPoint.y = -1;
        transform.localPosition = StartPoint;

        MidPoint = transform.localPosition;
        MidPoint.y = 8;

        EndPoint = transform.localPosition;
        EndPoint.y = 11;

        GoUp = true;

        TriggerText();
    }
	
	// Update is called once per frame
	void Update ()
    {      

        if(CanFadeIn)
        {
            // At 2 units per second the text rises from -1 to 8 in about 4.5 seconds (9 units /
            // 2).
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, MidPoint, 2 * Time.deltaTime);
            // Lerp with a per-frame fraction of 0.6 × deltaTime eases alpha toward the target
            // without ever landing exactly on it; at 60 fps each frame closes about 1% of the
            // remaining gap.
            Text_Mesh.color = Color.Lerp(Text_Mesh.color, Alpha1_Color, 0.6f * Time.deltaTime);   
        }
        else if(CanFadeOut)
        {
            // With GoUp false the text sinks back to -1; with GoUp true it carries on past the
            // middle height to 11.
            if(GoUp == false)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, StartPoint, 2 * Time.deltaTime);
            }
            else
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, EndPoint, 2 * Time.deltaTime);
            }
            
            Text_Mesh.color = Color.Lerp(Text_Mesh.color, Alpha0_Color, 0.6f * Time.deltaTime);
        }
    }

    IEnumerator Delay()
    {
        // After 5 seconds the fade-out starts and the direction is flipped for the next cycle.
        yield return new WaitForSeconds(5);
        CanFadeOut = true;

        if (GoUp==true)
        {
            GoUp = false;
        }
        else
        {
            GoUp = true;
        }
    }

    void TriggerText()
    {
        int index;
        string s;

        // The key is read as a raw string, and only the lowercase names match a case. Any other
        // value, including an unset key, leaves the mesh text unchanged.
        switch (PlayerPrefs.GetString("language"))
        {
            case "english":
                {
                    // An empty list leaves the mesh text as it was. Otherwise the integer
                    // Random.Range picks an index from 0 to Count-1.
                    if (textsEN.Count == 0)
                        s = " ";
                    else
                    {
                        index = Random.Range(0, textsEN.Count);
                        s = textsEN[index];
                        Text_Mesh.text = s;
                    }
                }
                break;
            case "spanish":
                {
                    if (textsSP.Count == 0)
                        s = " ";
                    else
                    {
                        index = Random.Range(0, textsSP.Count);
                        s = textsSP[index];
                        Text_Mesh.text = s;
                    }
                }
                break;

            case "dutch":
                {
                    if (textsDU.Count == 0)
                        s = " ";
                    else
                    {
                        index = Random.Range(0, textsDU.Count);
                        s = textsDU[index];
                        Text_Mesh.text = s;
                    }
                }
                break;
            default:
                s = "ERROR!";
                break;
        }
    }
}
