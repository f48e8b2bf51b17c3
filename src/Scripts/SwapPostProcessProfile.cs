/*
 * Caches the camera's PostProcessingBehaviour and replaces its active profile with Profiles[i]; i
 * must lie within the array.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class SwapPostProcessProfile : MonoBehaviour
{
    PostProcessingBehaviour PostProcessor;
    public PostProcessingProfile[] Profiles;
    private void Awake()
    {
        PostProcessor = GetComponent<PostProcessingBehaviour>();
    }

    public void SetProfile (int i)
    {
        PostProcessor.profile = Profiles[i];
    }
}
