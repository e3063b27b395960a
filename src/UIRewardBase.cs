/*
 * Fills one reward entry's count, localized name and icon from a product id and amount, skipping
 * any widget left unassigned.
 */
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using UnityEngine;

public class UIRewardBase : MonoBehaviour
{
    public UILabel UILabelName;
    public UILabel UILabelCount;
    public UISprite UISpriteIcon;

    /// <summary>
    /// When true, positive counts get a leading plus, so 5 shows "+5" while 0 and -3 show as is.
    /// </summary>
    public bool ShowPlus = true;

    public void Create(int productid, int count)
    {
        // The id is cast directly to the enum, whose name becomes the localization key below.
        ProductTypeEnum productType = (ProductTypeEnum)productid;

        if (UILabelCount != null)
        {
            if (ShowPlus)
            {
                UILabelCount.text = count > 0 ? "+" + count.ToString() : count.ToString();
            }
            else
            {
                UILabelCount.text = count.ToString();
            }
        }

        if (UILabelName != null)
        {
            UILabelName.text = Localization.Get(productType.ToString());
        }

        if (UISpriteIcon != null)
        {
            string icon = string.Empty;
            // A product table row's icon wins; the fixed sprite names apply only when no row
            // exists for the id.
            ProductData data = LocalDataManager.Instance.DataBank.ProductDB.GetDataByKey(productid);
            if (data != null)
            {
                icon = data.Icon;
            }
            else if (productType == ProductTypeEnum.Diamond)
            {
                icon = "tb_zuansi";
            }
            else if (productType == ProductTypeEnum.Power)
            {
                icon = "tb_tili";
            }
            else if (productType == ProductTypeEnum.Money)
            {
                icon = string.Empty;
            }
            else if (productType == ProductTypeEnum.RMB)
            {
                icon = string.Empty;
            }

            // An empty icon, as for Money or RMB without a row, leaves the current sprite
            // unchanged.
            if (!string.IsNullOrEmpty(icon))
            {
                UISpriteIcon.spriteName = icon;
                UISpriteIcon.MakePixelPerfect();
            }
        }
    }
}
