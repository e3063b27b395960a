/*
 * Shows the time left as text and as a slider that fills as time runs out, moves a flag along the
 * background width with it, and calls OnRemainTimeZero when the time runs past zero.
 */
using UnityEngine;

public class UIRemainTime : MonoBehaviour {
	public UILabel UILableRemain;
	public UISprite UISpriteBG;
	public UISlider UISliderRemain;
	public UISprite UISpriteFlag;
	public delegate void DgtOnRemainTimeZero();
	public DgtOnRemainTimeZero OnRemainTimeZero;

	float m_cur_remain_time;
	float m_total_time;
	float m_org_flag_x;
	float m_org_flag_length;

	void Awake()
	{
		if( UISpriteFlag != null )
		{
			m_org_flag_x = UISpriteFlag.transform.localPosition.x; 
		}
		if( UISpriteBG != null )
		{
			m_org_flag_length = UISpriteBG.width;
		}
	}

	public void Create( float remain, float total_time )
	{
		m_cur_remain_time = remain;
		m_total_time = total_time;
		UpdateRemain();
		
	}
	
	void UpdateRemain()
	{
		if( UILableRemain != null )
		{
			if( m_cur_remain_time > 0 )
			{
				UILableRemain.text = CommonLocal.GetTimeStringBySeconds( m_cur_remain_time, false );
			}
			else
			{
				UILableRemain.text = string.Empty;
			}
		}
		if( UISliderRemain != null )
		{
			// Example: 30 left of 120 gives 0.75, and the flag sits three quarters of the
			// background width to the right of its start.
			UISliderRemain.value = 1.0f -  m_cur_remain_time / m_total_time;
			if( UISpriteFlag != null )
			{
				Vector3 pos = UISpriteFlag.transform.localPosition;
				pos.x = m_org_flag_x + m_org_flag_length * UISliderRemain.value;
				UISpriteFlag.transform.localPosition = pos;
			}
		}
	}
	
	void Update()
	{
		if( m_cur_remain_time > 0 )
		{
			m_cur_remain_time -= Time.deltaTime;
			// Clamped to zero, so the callback fires once and Update stops counting down.
			if( m_cur_remain_time < 0 )
			{
				m_cur_remain_time = 0;
				if( OnRemainTimeZero != null )
				{
					OnRemainTimeZero();
				}
			}
			UpdateRemain ();
		}
	}

}
