/*
 * Shows a club's business board. Both views start hidden while the server is asked for the club's
 * current business, and the reply picks which view to show. A business in progress is shown in
 * MyBussiness; with none, the menu opens and its buttons are filled from the business table.
 */
using System.Collections.Generic;
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

/// <summary>
/// Business board: shows the business in progress if there is one, otherwise the menu of
/// businesses that can be started.
/// </summary>
public class UIBussinessBoard : UIBase
{
    public GameObject MenuRoot;

    public UIBussinessItem MyBussiness;

    public GameObject PrefabBtnItem;

    public UIGrid GridRoot;

    public List<UIBussinessBtn> BtnList;

    protected override void Awake()
    {
        base.Awake();

        // Both views stay hidden until the reply arrives and picks one.
        if (MenuRoot != null)
        {
            MenuRoot.SetActive(false);
        }

        if (MyBussiness != null)
        {
            MyBussiness.gameObject.SetActive(false);
        }
    }

    protected override void Start()
    {
        base.Start();
        BussinessInfoParser.SubmitGetCurBussiness(MyTribe.ID, OnGetCurBussiness);
    }

    public void OnGetCurBussiness(BussinessInst inst)
    {
        if (inst != null)
        {
            if (MenuRoot != null)
            {
                MenuRoot.SetActive(false);
            }

            if (MyBussiness != null)
            {
                MyBussiness.gameObject.SetActive(true);
                MyBussiness.Create(inst);
            }
        }
        else
        {
            if (MenuRoot != null)
            {
                MenuRoot.SetActive(true);
            }

            if (MyBussiness != null)
            {
                MyBussiness.gameObject.SetActive(false);
            }

            // Preplaced buttons take priority; without them, one button is built per business.
            List<BussinessData> bdlist = LocalDataManager.Instance.DataBank.BussinessDB.DataList;
            if (BtnList.Count > 0)
            {
                // Buttons are filled only as far as both lists reach: with 3 table rows and 5
                // preplaced buttons, buttons 0 to 2 are filled and buttons 3 and 4 are left
                // untouched.
                for (int i = 0; i < bdlist.Count && i < BtnList.Count; i++)
                {
                    BtnList[i].Create(this, bdlist[i]);
                }
            }
            else if (PrefabBtnItem != null && GridRoot != null)
            {
                for (int i = 0; i < bdlist.Count; i++)
                {
                    GameObject btn = CommonLocal.CreateObject(PrefabBtnItem, GridRoot.gameObject);
                    UIBussinessBtn ui = btn.GetComponent<UIBussinessBtn>();
                    ui.Create(this, bdlist[i]);
                }
                // Asks the grid to reposition its children, the new buttons included, on its next
                // update.
                GridRoot.repositionNow = true;
            }
        }
    }
}
