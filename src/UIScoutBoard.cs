/*
 * Shows the scout page. It asks the server for the tribe's current scout, then shows that scout's
 * panel or, when there is none, a menu of scout types from local data. OnGetCurScout is also
 * called after a new scout is created, which switches the page to the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;



public class UIScoutBoard : UIBase
{
    public GameObject MenuRoot;

    public UIScoutItem MyScout;

    public GameObject PrefabBtnItem;

    public UIGrid GridRoot;

    public List<UIScoutBtn> BtnList;

    protected override void Awake()
    {
        base.Awake();

        if (MenuRoot != null)
        {
            MenuRoot.SetActive(false);
        }

        if (MyScout != null)
        {
            MyScout.gameObject.SetActive(false);
        }
    }

    protected override void Start()
    {
        base.Start();
        ScoutInfoParser.SubmitGetCurScout(MyTribe.ID, OnGetCurScout);

        Main.Instance.ChangeBGTexture(BGTextureEnum.scout, 0);
    }

    public void OnGetCurScout(ScoutInst inst)
    {
        if (inst != null)
        {
            if (MenuRoot != null)
            {
                MenuRoot.SetActive(false);
            }

            if (MyScout != null)
            {
                MyScout.gameObject.SetActive(true);
                MyScout.Create(inst);
            }
        }
        else
        {
            if (MenuRoot != null)
            {
                MenuRoot.SetActive(true);
            }

            if (MyScout != null)
            {
                MyScout.gameObject.SetActive(false);
            }

            // Pre-placed buttons take priority: button i gets ScoutData entry i, entries beyond
            // the button count get no button, and surplus buttons are left as they were. Without
            // pre-placed buttons, one prefab button is created under the grid for each entry.
            if (BtnList.Count > 0)
            {
                List<ScoutData> sdlist = LocalDataManager.Instance.DataBank.ScoutDB.DataList;
                for (int i = 0; i < sdlist.Count; i++)
                {
                    ScoutData dt = sdlist[i];
                    if (BtnList.Count > i)
                    {
                        BtnList[i].Create(this, dt);
                    }
                }
            }
            else if (PrefabBtnItem != null && GridRoot != null)
            {
                List<ScoutData> sdlist = LocalDataManager.Instance.DataBank.ScoutDB.DataList;
                for (int i = 0; i < sdlist.Count; i++)
                {
                    ScoutData dt = sdlist[i];
                    GameObject btn = CommonLocal.CreateObject(PrefabBtnItem, GridRoot.gameObject);
                    UIScoutBtn ui = btn.GetComponent<UIScoutBtn>();
                    ui.Create(this, dt);
                }
                // Makes the grid lay out the newly created buttons.
                GridRoot.repositionNow = true;
            }
        }
    }
}
