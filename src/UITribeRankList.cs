/*
 * Shows the club fans ranking. Awake sends the request, and the reply replaces any earlier rows,
 * one row per entry. If the player's club is not among the entries, a row built from local data is
 * added at the end. After the grid repositions, a coroutine waits 0.1 seconds and centers the view
 * on the player's row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UITribeRankList : UIBase {

    public GameObject PrefabItem;
    public UIGrid GridRoot;

    public UICenterOnChild UICenter;

    private UITribeRankItem myitem = null;

    private List<UITribeRankItem> m_itemlist = new List<UITribeRankItem>();

    protected override void Awake() {
        base.Awake();

        // Requested in Awake, so the reply can arrive at any later time.
        RankInfoParser.SubmitGetRankInst(RankTypeEnum.Fans, 1, 50, this.OnGetRankInst);
    }

    protected override void Start() {
        base.Start();
    }

    void OnGetRankInst (RankInst rinst) {
        // Old rows are destroyed first, so a second reply does not duplicate them.
        for (int i = 0; i < m_itemlist.Count; i++) {
            Destroy(m_itemlist[i].gameObject);
        }
        m_itemlist.Clear();

        if (PrefabItem != null && GridRoot != null) {
            bool listed = false;
            for (int i = 0; i < rinst.Items.Count; i++) {
                RankData rdata = rinst.Items[i];

                CreateItem(rdata);
                if (rdata.TribeID == MyTribe.ID) {
                    listed = true;
                }
            }

            // The added row takes its rank from the reply's MyRankID and its score from the club's
            // local fan count.
            if (!listed) {
                RankData mine = new RankData();
                mine.TribeID = MyTribe.ID;
                mine.Name = MyTribe.Name;
                mine.RankID = rinst.MyRankID;
                mine.Score = MyTribe.Fans;

                CreateItem(mine);
            }

            // Rows were only parented to the grid, so the grid is told to lay them out again.
            GridRoot.repositionNow = true;
        }

        StartCoroutine(WaitToCenter());
    }

    IEnumerator WaitToCenter () {
        // The short wait gives the grid time to reposition before centering.
        yield return new WaitForSeconds(0.1f);
        if (UICenter != null && myitem != null) {
            UICenter.CenterOn(myitem.transform);
        }
    }

    private UITribeRankItem CreateItem (RankData data) {
        GameObject go = CommonLocal.CreateObject(PrefabItem, GridRoot.gameObject);
        UITribeRankItem item = go.GetComponent<UITribeRankItem>(); 
        item.Create(data);
        m_itemlist.Add(item);

        // When several rows carry the player's club id, the last one created is the one centered
        // on.
        if (data.TribeID == MyTribe.ID) {
            myitem = item;
        }


        return item;
    }
}
