/*
 * A serializable save record. It holds whether any change was recorded, the player's saved
 * position, and the objects whose active state should be restored.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameData
{
    public bool available;
    public Vector3 playerPos;
    public List<SceneObject> modifiedObjects;

    public GameData()
    {
        modifiedObjects = new List<SceneObject>();
    }
}

[System.Serializable]
public class SceneObject
{
    public GameObject obj;
    public bool visible;

    /// <summary>
    /// Pairs an object reference with the active state to apply to it on load.
    /// </summary>
    public SceneObject(GameObject g, bool active)
    {
        obj = g;
        visible = active;
    }
}
