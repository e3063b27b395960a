/*
 * Holds one bar of the talk mini-game. Create stores the row data and the pixel size given by the
 * owner, then UpdataStatus copies the data's ID, sizes the icon sprite and tints it from the 0–255
 * color fields.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;

public class UILittleGameTalkItem : UIItemBase
{
    public int ID;
    [HideInInspector]
    public MatchTalkData MyData;
    [HideInInspector]
    public int MyWidth;
    [HideInInspector]
    public int MyHeight;

    public void Create(MatchTalkData data, int width, int height)
    {
        MyData = data;
        MyWidth = width;
        MyHeight = height;

        UpdataStatus();
    }

    void UpdataStatus()
    {
        if (MyData != null)
        {
            ID = MyData.ID;
            if (null != UISpriteIcon)
            {
                UISpriteIcon.width = MyWidth;
                UISpriteIcon.height = MyHeight;
                UISpriteIcon.color = new Color(MyData.ColorR / 255.0f, MyData.ColorG / 255.0f, MyData.ColorB / 255.0f);
            }
        }
    }
}
