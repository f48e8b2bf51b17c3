using System.Collections.Generic;
using UnityEngine;

public class CasseteHolder : MonoBehaviour
{
    public List<GameObject> Cassetes;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any list assigned in the Inspector with an empty one.
        Cassetes = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ScrollUp()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D obj)
    {
        Debug.Log(obj.name);
        // Entering objects must have a SpriteRenderer, or this throws.
        obj.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
    }
}
