// Stand-in for NGUI's UISprite: keeps the sprite name; there is no atlas, so MakePixelPerfect
// leaves the size as it is.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
