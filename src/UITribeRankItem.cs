/*
 * One row of the club ranking, showing name, rank and score. The row for the player's own club
 * gets a different background sprite.
 */
using UnityEngine;

using PriroNex.Model;
using PriroNex.Common;

public class UITribeRankItem : UIItemBase {

    public UILabel UILabelRank;
    public UILabel UILabelScore;

    public string CurrentBG = string.Empty;

    private string m_org_bgsprite = string.Empty;

    protected override void Awake() {
        base.Awake();

        if (UISpriteBG != null) {
            // The prefab's background is saved so that rows for other clubs can be given it back.
            m_org_bgsprite = UISpriteBG.spriteName;
        }
    }

    public void Create (RankData rdata) {
        if (UILabelName != null) {
            UILabelName.text = rdata.Name;
        }

        if (UILabelRank != null) {
            UILabelRank.text = rdata.RankID.ToString();
        }

        if (UILabelScore != null) {
            UILabelScore.text = rdata.Score.ToString();
        }

        // Swapping happens only when CurrentBG is set: the player's club gets CurrentBG, and every
        // other club gets the saved original.
        if (UISpriteBG != null && !string.IsNullOrEmpty(CurrentBG)) {
            UISpriteBG.spriteName = (rdata.TribeID == MyTribe.ID) ? CurrentBG : m_org_bgsprite;
        }
    }
}
