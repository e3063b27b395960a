/*
 * Builds the club upgrade list once, in Start, with one UITribeGradeItem for each grade row that
 * passes the filter below. Each row then makes its own money check when clicked.
 */
using UnityEngine;
using System.Collections.Generic;

using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UITribeUpgrade : UIBase {

    public GameObject PrefabItem;
    public UIGrid GridRoot;

    protected override void Start() {
        base.Start();

        if (PrefabItem != null && GridRoot != null) {

            List<TribeGradeGrowthData> dlist = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.DataList;
            for (int i = 0; i < dlist.Count; i++) {
                TribeGradeGrowthData data = dlist[i];

                // Only grades above the current one whose fan need is met are listed. At grade 3
                // with 5000 fans, a grade-4 row needing 4000 appears and a grade-5 row needing
                // 8000 does not.
                if (data.Grade > MyTribe.Grade && MyTribe.Fans >= data.NeedFans) {
                    GameObject go = CommonLocal.CreateObject(PrefabItem, GridRoot.gameObject);
                    UITribeGradeItem item = go.GetComponent<UITribeGradeItem>();
                    item.Create(data);
                }
            }

            GridRoot.repositionNow = true;
        }
    }
}
