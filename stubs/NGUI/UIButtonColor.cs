// Stand-in for NGUI's UIButtonColor: keeps the button's normal, hover and pressed colours. The
// normal colour starts as the widget's colour on the same object until it is set.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

    private bool mDefaultSet;
    private Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get
        {
            if (!mDefaultSet)
            {
                UIWidget w = GetComponent<UIWidget>();
                if (w != null) return w.color;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mDefaultSet = true;
        }
    }
}
