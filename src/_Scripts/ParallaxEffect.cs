/*
 * Scrolls a parallax layer against the main camera's movement. FixedUpdate measures the camera's
 * velocity from its change in position. Update moves this object by the negative of that
 * velocity's component along its right axis, times 2. The first child starts hidden and is shown
 * on each RoomManager.RoomChanged event, and scrolling starts 0.2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParallaxEffect : MonoBehaviour
{
    Transform camContainer;
    Transform parContainer;
    bool isActive;
    string roomString;

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling a disabled layer.
        RoomManager.RoomChanged += CheckActive;
    }

    private void OnDisable()
    {
        RoomManager.RoomChanged -= CheckActive;
    }

    // Use this for initialization
    void Awake ()
    {
        parContainer = transform.GetChild(0);
        camContainer = Camera.main.transform;
        parContainer.gameObject.SetActive(false);
    }

    void CheckActive() 
    {
        parContainer.gameObject.SetActive(true);
        StartCoroutine(EnableDelay());
    }

    IEnumerator EnableDelay()
    {
        yield return new WaitForSeconds(0.2f);
        isActive = true;
    }

    void TriggerAllChildren(bool show) 
    {
        for (int a = 0; a < transform.childCount; a++)
        {
            transform.GetChild(a).gameObject.SetActive(show);
        }
    }
    
    Vector3 prevPos;
    Vector3 velocity;
    const float _speed = 2;
	
	// Update is called once per frame
	void Update ()
    {
        float speed = Vector3.Dot(transform.right, velocity);
        Vector3 dir = new Vector3(speed, 0, 0);

        if (isActive)
        {
            transform.Translate(-dir * Time.deltaTime * _speed);
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this gives the camera's
        // displacement per second.
        velocity = (camContainer.position - prevPos) / Time.deltaTime;
        prevPos = camContainer.position;
    }
}
