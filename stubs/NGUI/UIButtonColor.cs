// Stand-in for NGUI's UIButtonColor: keeps the button's hover and pressed colours; the normal
// colour is taken and dropped (nothing is drawn).
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { }

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

    public Color defaultColor { set { } }
}
