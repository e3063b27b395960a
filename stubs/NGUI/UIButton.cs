// Stand-in for NGUI's UIButton: keeps the onClick list and the normal sprite. Nothing sends input
// here, so OnClick() is public: the host calls it to tap the button; it runs onClick with
// UIButton.current set to this button, and does nothing while the button is disabled or inactive.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick list is running, null otherwise.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private string mNormalSprite;

    /// <summary>
    /// The sprite shown in the normal state; setting it also sets the UISprite on this object
    /// (the button is always in its normal state here).
    /// </summary>
    public string normalSprite
    {
        get
        {
            if (string.IsNullOrEmpty(mNormalSprite))
            {
                UISprite sp = GetComponent<UISprite>();
                if (sp != null) return sp.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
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
