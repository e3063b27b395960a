/*
 * Represents one cell on a reel. Create stores the cell's grid index and slot entry, then sets the
 * icon from the SlotsItemDB entry keyed by the entry's ItemID; if that lookup fails or
 * UISpriteIcon is null, the sprite is left unchanged.
 */
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public class UIOneArmBanditItem : UIItemBase
{
    [HideInInspector] public int Index = 0;
    [HideInInspector] 	public ItemsBySlotData MyItemsBySlotData = null;
    public UIOneArmBanditItem()
    {

    }

    public void Create(UIScrollView scrollView, int index , ItemsBySlotData itemsBySlotData)
    {
       Index = index;
       MyItemsBySlotData = itemsBySlotData;
        UpdateStatus();
    }

    private void UpdateStatus()
    {

        if (null != MyItemsBySlotData)
        {
            SlotsItemData slotsItem = LocalDataManager.Instance.DataBank.SlotsItemDB.GetDataByKey(MyItemsBySlotData.ItemID);
            if (null != slotsItem && null != UISpriteIcon)
            {
                UISpriteIcon.spriteName = slotsItem.Icon;
            }
        }

    }
}
