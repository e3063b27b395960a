/*
 * Shows one winning combination from the slot group table. Create stores the group and redraws it:
 * every icon sprite is hidden, then each ItemList ID that has SlotsItemDB data lights the sprite
 * at the same position. The label shows the group's EventPoint as a percentage for attribute and
 * All groups. GetSlotGameGroupID in UIOneArmBandit reads MySlotGroupData back to match spins.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public class UIOneArmBanditdecisionItem : UIItemBase
{
    public List<UISprite> UISpriteList;
    public UILabel UILabelNum = null;

    [HideInInspector]
    public SlotsGroupData MySlotGroupData = null;
    public UIOneArmBanditdecisionItem()
    {

    }

    public void Create(SlotsGroupData sgData)
    {
        MySlotGroupData = sgData;
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        if (null != MySlotGroupData)
        {
            for (int i = 0; i < UISpriteList.Count; i++)
            {
                UISpriteList[i].gameObject.SetActive(false);
            }

            // IDs beyond the sprite count are dropped, and an ID without data leaves its sprite
            // hidden without shifting the rest; for example, IDs [3, 9, 5] with no data for 9 show
            // sprites 0 and 2.
            for (int i = 0; i < MySlotGroupData.ItemList.Count; i++)
            {
                int itemid = MySlotGroupData.ItemList[i];
                    SlotsItemData sData = LocalDataManager.Instance.DataBank.SlotsItemDB.GetDataByKey(itemid);
                    if (null != sData && UISpriteList.Count > i)
                    {
                        UISpriteList[i].gameObject.SetActive(true);
                        UISpriteList[i].spriteName = sData.Icon;
                    }
            }
            if (null != UILabelNum)
            {
                string finalstr = string.Empty;
                string attribName =  Localization.Get(MySlotGroupData.MyEventType.ToString());
                string persentstr = MySlotGroupData.EventPoint.ToString() + "%";

                // Only the four attributes and All produce text; every other event type leaves the
                // label empty.
                if (MySlotGroupData.MyEventType == AttribTypeEnum.AttIntel ||
                    MySlotGroupData.MyEventType == AttribTypeEnum.AttGrowth ||
                    MySlotGroupData.MyEventType == AttribTypeEnum.AttReaction ||
                    MySlotGroupData.MyEventType == AttribTypeEnum.AttTeamwork   )
                {
                    // AttUp is formatted with the localized attribute name and the percent text;
                    // for example, EventPoint 15 gives "15%".
                    finalstr = string.Format( Localization.Get("AttUp"), attribName, persentstr);
                }
                else if (MySlotGroupData.MyEventType == AttribTypeEnum.All)
                {
                    string all_str = Localization.Get("AttAll");
                       finalstr = string.Format(Localization.Get("AttUp"), all_str, persentstr);
                }

                UILabelNum.text = finalstr;
            }
        }
    }
}
