// Stand-in for NGUI's UIButton: keeps the onClick list; the normal sprite it is given goes to its
// UISprite. Nothing sends input here, so OnClick() is public: the host calls it to tap the button;
// it runs onClick with UIButton.current set to this button, and does nothing while the button is
// disabled or inactive.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick list is running, null otherwise.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// The sprite shown in the normal state; setting it sets the UISprite on this object
    /// (the button is always in its normal state here).
    /// </summary>
    public string normalSprite
    {
        set
        {
            UISprite sp = GetComponent<UISprite>();
            if (sp != null) sp.spriteName = value;
        }
    }

    /// <summary>A tap on the button (NGUI's OnClick message, made public for the host).</summary>
    public void OnClick()
    {
        if (current != null) return;
        if (!enabled || !gameObject.activeInHierarchy) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
