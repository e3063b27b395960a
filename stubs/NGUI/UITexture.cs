// Stand-in for NGUI's UITexture: keeps the texture it is given; MakePixelPerfect takes the
// texture's size.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;

    public Texture mainTexture { set { mTexture = value; } }

    public override void MakePixelPerfect()
    {
        if (mTexture != null)
        {
            width = mTexture.width;
            height = mTexture.height;
        }
    }
}
