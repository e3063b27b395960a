/*
 * Dimming layer placed under one or more windows: each owner is stored by its ID, and the mask's
 * panel depth is set one below the most recently registered owner's. Clicking the mask closes the
 * active owners except confirm dialogs, unless the mask is transparent. When no registered owner
 * is still alive, the click destroys the mask instead. The static OnMaskOpenClose event reports
 * the mask's creation and destruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBaseMask : MonoBehaviour
{
    public delegate void DgtOnMaskOpenClose( bool opend );
    public static DgtOnMaskOpenClose OnMaskOpenClose;

    // The mask is transparent
    public bool IsTransparent;
    public UIPanel MyUIPanel;
    public UIBase MyOwner;

    /// <summary>
    /// Keyed by UIBase.ID, so registering an owner whose ID is already present replaces the earlier
    /// one.
    /// </summary>
    private Dictionary<int, UIBase> m_owner_list = new Dictionary<int, UIBase>();

    private void Awake()
    {
        if ( null == MyUIPanel )
        {
            MyUIPanel = GetComponent<UIPanel>();
        }
        // An owner assigned in the Inspector is registered as if Create had been called.
        if (null != MyOwner)
        {
            Create(MyOwner);
        }

        if ( null != OnMaskOpenClose )
        {
            OnMaskOpenClose(true);
        }
    }
    private void OnDestroy()
    {
        if ( null != OnMaskOpenClose )
        {
            OnMaskOpenClose(false);
        }
    }

    public bool RemoveOwner( UIBase owner)
    {
        bool ret = false;
        if ( m_owner_list.ContainsKey(owner.ID) )
        {
            m_owner_list.Remove(owner.ID);
            ret = true;
        }
        return ret;
    }
    public void Create(UIBase owner)
    {
        if ( null != owner )
        {
            m_owner_list[owner.ID] = owner;
            if (null != MyUIPanel && null != owner.MyUIPanel)
            {
                // Example: an owner panel at depth 10 puts the mask at depth 9, just behind the
                // owner.
                MyUIPanel.depth = owner.MyUIPanel.depth  - 1;
            }
        }
    }

    /// <summary>
    /// Destroyed Unity objects compare equal to null, so owners that were destroyed count as gone.
    /// An empty dictionary also destroys the mask. Returns true when the mask was destroyed.
    /// </summary>
    public bool TryCloseEmptyMask()
    {
        bool ret = true;
        foreach(var kp in m_owner_list)
        {
            if (null != kp.Value)
            {
                ret = false;
                break;
            }
        }
        if (ret)
        {
            Destroy(gameObject);
        }
        return ret;
    }

    public void OnClick()
    {
        if (!TryCloseEmptyMask() && !IsTransparent && m_owner_list.Count > 0)
        {
            // The owners are closed from a copy of the values, not while enumerating the
            // dictionary.
            UIBase[] list = new UIBase[m_owner_list.Count];
            m_owner_list.Values.CopyTo(list, 0);
            if ( null != list)
            {
                for (int i = 0; i < list.Length; ++i)
                {
                    UIBase ui = list[i];
                    if (null != ui && ui.gameObject.activeSelf)
                    {
                        // Confirm dialogs are left open, so they must be answered with their own
                        // buttons.
                        UIConfirmDlg confirm_dlg = ui as UIConfirmDlg;
                        if (null != confirm_dlg)
                        {
                            continue;
                        }
                        UIBase uibase_script = ui as UIBase;
                        if (null != uibase_script)
                        {
                            uibase_script.OnClickClose();
                        }
                        else
                        {
                            Destroy(ui.gameObject);
                        }
                    }
                }
            }
        }
    }
}
