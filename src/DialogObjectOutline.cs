using UnityEngine;

public class DialogObjectOutline : MonoBehaviour
{
    public Sprite SpriteNormal;
    public Sprite SpriteOutlined;
}
