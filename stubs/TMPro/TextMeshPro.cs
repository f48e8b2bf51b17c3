// Stand-in for TextMesh Pro (TMPro): texts whose isTextTruncated says the text outgrew maxVisibleCharacters.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;
        public bool isTextTruncated { get; private set; }
        public void ForceMeshUpdate() { isTextTruncated = text.Length > maxVisibleCharacters; }
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
