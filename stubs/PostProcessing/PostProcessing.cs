// Stand-in for UnityEngine.PostProcessing (the v1 stack): the behaviour on the camera and its profile asset.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
