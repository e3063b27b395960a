/*
 * Shows one attribute's localized name and its multiplier as a signed percent change, so 1.25
 * reads +25%, 0.9 reads -10% and 1 reads 0%.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;

public class UIAttribPlus : MonoBehaviour {
	public UILabel UILabelName;
	public UILabel UILabelValue;

	public void Create(AttribTypeEnum atype, float pvalue){
		if(UILabelName != null){
			UILabelName.text = Localization.Get(atype.ToString());
		}

		if(UILabelValue != null){
			if(pvalue > 1){
				UILabelValue.text = "+" + Mathf.RoundToInt((pvalue - 1)*100).ToString() + "%";
			}else{
				UILabelValue.text = Mathf.RoundToInt((pvalue - 1)*100).ToString() + "%";
			}
		}
	}
}
