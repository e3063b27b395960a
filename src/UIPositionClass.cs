/*
 * Shows a position name and a class sprite that grades how well a player's attributes suit that
 * position.
 */
using UnityEngine;
using PriroNex.Model;
using PriroNex.Control;
using PriroNex.Common;

public class UIPositionClass : MonoBehaviour
{
    public UILabel UILabePosition;
    public UISprite UISpriteClass;

    public void Create(PlayerInst inst, int position)
    {
        if (UILabePosition != null)
        {
            // Position 0 or below shows no name.
            UILabePosition.text = position > 0 ? Localization.Get("Position" + position) : string.Empty;
        }
        if (UISpriteClass != null)
        {
            string sprite = string.Empty;
            int attrib = PlayerInfo.Instance.GetOnlyAttribsByPosition(inst, position);
            // The ratio of the position attributes to 900 picks the sprite by strict thresholds,
            // e.g. 600 gives 0.667, above 0.6 but not above 0.8, so zm_b; exactly 0.8 also gives
            // zm_b, and 90 or less gives zm_f.
            float per = attrib / 900f;
            if (per > 1f)
            {
                sprite = "zm_s";
            }
            else if (per > 0.8f)
            {
                sprite = "zm_a";
            }
            else if (per > 0.6f)
            {
                sprite = "zm_b";
            }
            else if (per > 0.5f)
            {
                sprite = "zm_c";
            }
            else if (per > 0.2f)
            {
                sprite = "zm_d";
            }
            else if (per > 0.1f)
            {
                sprite = "zm_e";
            }
            else
            {
                sprite = "zm_f";
            }
            UISpriteClass.spriteName = sprite;
        }
    }
}
