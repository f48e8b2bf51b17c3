/*
 * An edit-mode helper driven by two inspector checkboxes. One creates named empty group objects
 * under this object. The other walks the direct children and sets sprite and particle sorting
 * orders according to the name of the group each one sits under. Each flag is cleared on the first
 * Update that sees it, so it acts as a one-shot button.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Update run in the editor, which is what lets the checkboxes work without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class AutoLayerSorter : MonoBehaviour {

    [Header("Create the grouping objects")]
    public bool groupingOBJ = false;

    [Header("Sort the layering of the objects")]
    public bool sortLayers = false;
	
	// Update is called once per frame
	void Update () 
    {
        if(groupingOBJ)
        {
            // Clearing the flag first makes each tick create exactly one set of groups; ticking
            // again adds a second set with the same names.
            groupingOBJ = false;

            CreateGroupinObject("Ceiling");
            CreateGroupinObject("Wall");
            CreateGroupinObject("ByTheWall");
            CreateGroupinObject("Foreground");
            CreateGroupinObject("Objects");
            CreateGroupinObject("Parallax");           
        }

        if (sortLayers)
        {
            sortLayers = false;
            
            // Only direct children are matched by name. A group named "Objects" has no case and
            // keeps its existing orders, and groups with duplicate names each get the same order.
            for (int i = 0; i < transform.childCount; i++)
            {
                switch (transform.GetChild(i).name)
                {
                    case "Ceiling":
                        AssignLayerToChildren(transform.GetChild(i),0);
                        break;
                    case "Wall":
                        AssignLayerToChildren(transform.GetChild(i), -4);
                        break;
                    case "ByTheWall":
                        AssignLayerToChildren(transform.GetChild(i), -3);
                        break;
                    case "Foreground":
                        AssignLayerToChildren(transform.GetChild(i),5);
                        break;
                    case "Parallax":
                        AssignLayerToChildren(transform.GetChild(i), 7);
                        break;
                    default:
                        break;
                }
            }
        }
	}

    void CreateGroupinObject(string objName)
    {
        GameObject group = new GameObject(objName);
        group.transform.parent = this.gameObject.transform;
    }

    /// <summary>
    /// Recurses depth first, so every descendant at any depth gets the group's order. For example,
    /// a sprite three levels under "Wall" ends with sortingOrder -4. An object with both renderers
    /// gets both set.
    /// </summary>
    void AssignLayerToChildren(Transform parent, int layer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if(parent.GetChild(i).GetComponent<SpriteRenderer>())
            {
                parent.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = layer;
            }
            if (parent.GetChild(i).GetComponent<ParticleSystemRenderer>())            
            {
                parent.GetChild(i).GetComponent<ParticleSystemRenderer>().sortingOrder = layer;
            }

            if (parent.GetChild(i).childCount > 0)
            {
                AssignLayerToChildren(parent.GetChild(i),layer);
            }
        }
    }
}
