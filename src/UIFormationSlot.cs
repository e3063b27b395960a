/*
 * One formation slot. It stores its position number and its occupant's team and player IDs, shows
 * the position name and up to four position multipliers through UIAttribPlus, and shows a weighted
 * score for the occupant. A click passes the position to the owning UIFormation, which drives the
 * reassignment.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using PriroNex.Control;

public class UIFormationSlot : MonoBehaviour {
	public UISprite UISpriteSelected;
	public UILabel UILabelName;
	public UILabel UILabelPosition;
	public List<UIAttribPlus> AttribList;
	// +3000
	public UILabel UIlabelAttriTotal;
	
	private UIFormation MyFormation;
	/// <summary>
	/// Position from 1 up; it is also the key for PositionAttribData and the position name text.
	/// </summary>
	public int MyPos = 0;
	
	private int m_instid = 0;
	private int m_personid = 0;

	/// <summary>
	/// Read from PlayerInfo on each access; an empty slot stores IDs of 0.
	/// </summary>
	public PlayerInst MyPlayerInst{
		get{
			return PlayerInfo.Instance.GetInst(m_personid, m_instid);
		}
	}

	void Awake(){
		if(UISpriteSelected != null){
			UISpriteSelected.gameObject.SetActive(false);
		}
	}

	public void Create(UIFormation owner, PlayerInst pinst, int pos){

		MyFormation = owner;

		MyPos = pos;

		UpdatePlayer(pinst);

		// position name
		if(UILabelPosition != null){
			UILabelPosition.text = Localization.Get("Position" + pos.ToString());
		}

		// Player Attrib
		PositionAttribData pdata = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(pos);
		if(pdata != null){
			// aidx packs the shown multipliers in order and skips any at 0 or below; with only
			// Intel and Growth set, they fill entries 0 and 1.
			int aidx = 0;

			if(pdata.AttIntel > 0 && AttribList.Count > aidx){
				AttribList[aidx].Create(AttribTypeEnum.AttIntel, pdata.AttIntel);
				aidx ++;
			}
			
			if(pdata.AttReaction > 0 && AttribList.Count > aidx){
				AttribList[aidx].Create(AttribTypeEnum.AttReaction, pdata.AttReaction);
				aidx ++;
			}

			if(pdata.AttGrowth > 0 && AttribList.Count > aidx){
				AttribList[aidx].Create(AttribTypeEnum.AttGrowth, pdata.AttGrowth);
				aidx ++;
			}

			if(pdata.AttTeamwork > 0 && AttribList.Count > aidx){
				AttribList[aidx].Create(AttribTypeEnum.AttTeamwork, pdata.AttTeamwork);
				aidx ++;
			}
		}

		if(null != UIlabelAttriTotal){
			if(MyPlayerInst != null){
				UIlabelAttriTotal.gameObject.SetActive(true);

				// The score is the sum of each attribute times the position multiplier, rounded
				// up; Intel 100 at 1.2 and Reaction 50 at 1.0 give 170 before the other two terms.
				float fScore = MyPlayerInst.AttIntel * pdata.AttIntel + MyPlayerInst.AttReaction * pdata.AttReaction + MyPlayerInst.AttGrowth * pdata.AttGrowth + MyPlayerInst.AttTeamwork * pdata.AttTeamwork;
				UIlabelAttriTotal.text = Mathf.CeilToInt(fScore).ToString();
			}else{
				UIlabelAttriTotal.gameObject.SetActive(false);
			}
		}
	}

	public void UpdatePlayer(PlayerInst inst){
		// The team instance ID is the first lookup key, with the player ID second.
		m_personid = inst != null ? inst.TeamInstID : 0;
		m_instid = inst != null ? inst.ID : 0;
	
		// Player name
		if(UILabelName != null){
			// An empty slot clears the name.
			UILabelName.text = MyPlayerInst != null ? MyPlayerInst.Name : string.Empty;
		}
	}

	public void OnClickSlot(){
		if(MyFormation != null){
			// Makes this slot the formation's current position.
			MyFormation.UpdatePlayerListByPos(MyPos);
		}
	}

	// 更新阵容中点击的位置，显示点击框
	public void UpdateSelected(bool selected){
		if(UISpriteSelected != null){
			UISpriteSelected.gameObject.SetActive(selected);
		}
	}
}
