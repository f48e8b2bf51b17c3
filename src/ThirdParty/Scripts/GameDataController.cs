/*
 * A persistent singleton holding one in-memory GameData. Other scripts record visibility changes
 * through AddObject. The S key saves the player position, L restores that position and the
 * recorded visibilities, and Q rescans scene objects. Loading acts only on objects found by the
 * last scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataController : MonoBehaviour {

    public static GameDataController instance;

    [Header("Saved Game Info")]
    public GameData gameData;

    [SerializeField]
    List<GameObject> allObjs;

    void Awake()
    {
        // A copy that isn't the first destroys itself and returns before scanning, so only the
        // first keeps its data.
        if (instance && instance != this) { Destroy(gameObject); return; }
        DontDestroyOnLoad(this);

        // The scan runs in Awake, so objects in scenes loaded later are missing until Q rescans.
        GetCurrentSceneObjects();

        instance = this;
        gameData = new GameData();        
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.L))
        {
            LoadLevel();
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            SaveData();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            GetCurrentSceneObjects();
        }
    }

    void GetCurrentSceneObjects()
    {
        // FindObjectsOfTypeAll also returns inactive objects, which lets LoadLevel reactivate
        // hidden ones. Only objects with no hide flags are kept.
        Object[] objs = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        List<GameObject> goList = new List<GameObject>();
        foreach (Object obj in objs)
        {
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                if (go.hideFlags == HideFlags.None)
                {
                    goList.Add(go);
                }
            }
        }

        allObjs = goList;
    }

    void GetChildrenObjects(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            allObjs.Add(child);
            GetChildrenObjects(child);
        }
    }

    public void LoadLevel()
    {
        GameObject.FindGameObjectWithTag("Player").transform.position = gameData.playerPos;

        foreach (SceneObject item in gameData.modifiedObjects)
        {
            // Recorded objects missing from the scanned list are skipped by the null-conditional.
            // Entries apply in order, so if an object was recorded twice, the later entry wins.
            allObjs.Find(Item => Item == item.obj)?.SetActive(item.visible);
        }
    }

    public void AddObject(GameObject obj, bool visible)
    {
        gameData.available = true;
        gameData.modifiedObjects.Add(new SceneObject(obj, visible));
    }

    void SaveData()
    {
        gameData.playerPos = GameObject.FindGameObjectWithTag("Player").transform.position;
    }

    void DeleteData()
    {
        gameData.available = false;
        gameData.modifiedObjects = null;
        gameData.playerPos = Vector3.zero;
    }
}
