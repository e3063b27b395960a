/*
 * A single wheel slot: it keeps its index, table row and angle, shows the product icon and count,
 * and turns itself to its angle.
 */
using UnityEngine;

using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UITableBoardItem : UIItemBase {

    public UILabel UILabelCount;

    [HideInInspector]
    public TableItemData MyTableItemData;

    [HideInInspector]
    public float Rotate;

    [HideInInspector]
    public int Index;

    public void Create (int index, TableItemData data, float rotate) {
        this.Index = index;
        this.MyTableItemData = data;
        this.Rotate = rotate;

        UpdateStatus();
    }

    private void UpdateStatus(){
        if (MyTableItemData != null) {
            ProductData pdata = LocalDataManager.Instance.DataBank.GetProductData(MyTableItemData.ItemID);
            if (pdata != null) {
                SetIcon(pdata.Icon);
            }
            if (null != UILabelCount) {
                int count = MyTableItemData.ItemCount;
                // Counts above 1000 are shown as thousands, so 2500 reads "2.5K", while exactly
                // 1000 stays "1000".
                if (count > 1000) {
                    float thousands = count / 1000f;
                    UILabelCount.text = thousands.ToString() + "K";
                }
                else {
                    UILabelCount.text = count.ToString();
                }
            }
        }

        // The angle is applied even when there is no table row.
        transform.localEulerAngles = new Vector3(0f, 0f, Rotate);
    }

}
