using UnityEngine;

public class DontDestroy : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves and leave Instance
    /// unchanged.
    /// </summary>
    public static DontDestroy Instance = null;
    public string Scenario;

    void Awake()
    {
        //If does not exist, assign object to this variable.
        if (Instance == null)
            Instance = this;

        //If does exist, Destroy any other Game Object of this type
        else if (Instance != this)
            Destroy(gameObject);

        //Don't Destroy object as we need this to keep references between Scenes.
        DontDestroyOnLoad(this);
    }


}
