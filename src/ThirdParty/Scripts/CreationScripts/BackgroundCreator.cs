/*
 * An edit-mode tool. When create is ticked, it lays out numOfBackrounds copies of a sprite side by
 * side as children, each with its own SpriteRenderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundCreator : MonoBehaviour {

    public Sprite background;
    public int numOfBackrounds;
    public bool create;

	// Update is called once per frame
	void Update ()
    {
        if (create)
        {
            create = false;

            if (background == null)
                return;

            for (int i = 0; i < numOfBackrounds; i++)
            {
                GameObject newBG = new GameObject(background.name + " " + i);
                newBG.AddComponent<SpriteRenderer>();
                newBG.GetComponent<SpriteRenderer>().sprite = background;
                newBG.transform.parent = this.transform;
                // Each copy is offset by the sprite's width times its index. A sprite 10 units
                // wide gives x = 0, 10 and 20 for three copies, so their edges touch.
                newBG.transform.localPosition = new Vector3(background.bounds.size.x*i, 0, 0);
            }
        }
    }
}
