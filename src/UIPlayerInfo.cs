/*
 * Info panel that hands its owner and player to its UIPlayerItem.
 */
using UnityEngine;
using PriroNex.Model;

public class UIPlayerInfo : UIBase {
	public UIPlayerItem MyItem;

	public void Create(UIBase owner, PlayerInst inst){
		if(MyItem != null){
			MyItem.Create(owner, inst);
		}
	}
}
