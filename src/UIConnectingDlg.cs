/*
 * Shows a connecting tip and sizes the background to the label width plus 100. With no label, the
 * background width is 220 + 100 = 320.
 */
using UnityEngine;

public class UIConnectingDlg : MonoBehaviour
{
    public UILabel UILabelTips;
    public UISprite UISpriteBG;

    public void Create(string tips)
    {
        int width = 220;
        if (null != UILabelTips)
        {
            if (!string.IsNullOrEmpty(tips))
            {
                UILabelTips.text = tips;
            }
            width = UILabelTips.width;
        }
        if (null != UISpriteBG)
        {
            UISpriteBG.width = width + 100;
        }
    }
}
