/*
 * When a cassette's collider enters this trigger, plays that cassette, identified by yellow, red
 * or blue in its name. It also shows the matching song title at index 0, 1 or 2 and stops the
 * other two cassettes. Cassetes and SongTitles need those three entries in that colour order. On
 * an arrow press the scroller can act on, titles are faded out.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public GameObject[] Cassetes;

    public GameObject[] SongTitles;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after Cassete_Scroller's Update in the same frame, so it reads the same
        // limit flags that Update used for this key press.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (!Cassete_Scroller.Instance.UpLimit)
            {
                // Up fades out every active title among the first three.
                for (int i =0; i < 3; i++)
                {
                    if (SongTitles[i].active)
                    {
                        SongTitles[i].GetComponent<Animator>().Play("Fade_Out");
                    }
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (!Cassete_Scroller.Instance.DownLimit)
            {
                // Down fades out only the first active title, checked in order 0, 1, 2.
                if (SongTitles[0].active)
                {
                    SongTitles[0].GetComponent<Animator>().Play("Fade_Out");
                }
                else if (SongTitles[1].active)
                {
                    SongTitles[1].GetComponent<Animator>().Play("Fade_Out");
                }
                else if (SongTitles[2].active)
                {
                    SongTitles[2].GetComponent<Animator>().Play("Fade_Out");
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D obj)
    {
        // Yellow is tested before red and blue, so a name containing several colours plays as
        // yellow.
        if (obj.name.Contains("yellow"))
        {
            obj.GetComponent<AudioSource>().Play();
            SongTitles[0].SetActive(true);
            SongTitles[1].SetActive(false);
            SongTitles[2].SetActive(false);
        Cassetes[1].GetComponent<AudioSource>().Stop();
        Cassetes[2].GetComponent<AudioSource>().Stop();
        }
        else if(obj.name.Contains("red"))
        {
            obj.GetComponent<AudioSource>().Play();
            SongTitles[0].SetActive(false);
            SongTitles[1].SetActive(true);
            SongTitles[2].SetActive(false);
            Cassetes[0].GetComponent<AudioSource>().Stop();
            Cassetes[2].GetComponent<AudioSource>().Stop();

        }
        else if (obj.name.Contains("blue"))
        {
            obj.GetComponent<AudioSource>().Play();
            SongTitles[0].SetActive(false);
            SongTitles[1].SetActive(false);
            SongTitles[2].SetActive(true);
            Cassetes[0].GetComponent<AudioSource>().Stop();
            Cassetes[1].GetComponent<AudioSource>().Stop();
        }
    }
}
