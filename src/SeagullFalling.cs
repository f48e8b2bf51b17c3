/*
 * Makes one seagull fall. Fall waits a random 0 to 3 s, switches to the falling sprite and
 * restarts the Fall animation from its start. StopFalling cancels any wait still pending.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeagullFalling : MonoBehaviour
{
    [SerializeField] private Sprite fallingSprite;
    [SerializeField] private Sprite deadSprite;
    SpriteRenderer sp;
    Animator anim;
    private void Awake()
    {
        anim = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
    }

    public void Fall()
    {
        StartCoroutine(ShootDelay());
    }
    IEnumerator ShootDelay()
    {
        float ran = Random.Range(0f, 3f);
        yield return new WaitForSeconds(ran);
        sp.sprite = fallingSprite;
        // Playing at normalized time 0 restarts the clip even if Fall is already running.
        anim.Play("Fall", 0, 0);
    }

    IEnumerator HitDelay()
    {
        GetComponent<SpriteRenderer>().sprite = deadSprite;
        yield return new WaitForSeconds(2);
        Fall();
    }

    public void StopFalling()
    {
        StopAllCoroutines();
    }
}
