/*
 * Shop window for one product type: it reads the GoodsData records of that type from the local
 * data bank. For each record it creates an item from PrefabItem under GridRoot and passes the
 * record to that item's UIGoodsItem. Then it asks the grid to lay the items out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using static PriroNex.Common.LocalData;
using PriroNex.Common;
using UnityEngine.Events;

public class UIBuyGoods : UIBase
{
    public GameObject PrefabItem;
    public UIGrid GridRoot;

    public void Create(ProductTypeEnum ptype)
    {
        List<GoodsData> gdata_list = LocalDataManager.Instance.DataBank.GoodsDB.GetDataListByKey("Type", (int)ptype);
        if ( null != gdata_list && gdata_list.Count > 0 && null != PrefabItem && null != GridRoot)
        {
            for ( int i = 0; i < gdata_list.Count; ++ i)
            {
                // 道具数据
                GoodsData gdata = gdata_list[i];

                // 创建预设
                GameObject obj = CommonLocal.CreateObject(PrefabItem, GridRoot.gameObject);
                UIGoodsItem item = obj.GetComponent<UIGoodsItem>();
                item.Create(this, gdata);
            }
            // The grid lays out the new children on its next update.
            GridRoot.repositionNow = true;
        }
    }
}
