/*
 * Pop-up that counts down from Duration once its open tween finishes, then closes itself;
 * m_cur_tick_time at -1 means no countdown is running.
 */
using UnityEngine;

public class UIPopBase : UIBase 
{
	public UILabel UILabelTips;
	public UILabel UILabelCountdown;
	public UITweener UITweenCountdown;

	public float Duration = 3.0f;

	protected float m_cur_tick_time = -1.0f;
	bool m_pause;

	protected override void Awake ()
	{
		base.Awake ();
		if( UITweenCountdown != null )
		{
			UITweenCountdown.enabled = false;
		}
		m_cur_tick_time = -1;
	}

	/// <summary>
	/// Restarts a running countdown from 0. Before the open tween ends, the countdown stays at -1.
	/// </summary>
	public void Create(  float countdown )
	{
		Duration = countdown;
		if( m_cur_tick_time > 0 )
		{
			m_cur_tick_time = 0;
		}
	}

	public void Create( float countdown, string tips )
	{
		Duration = countdown;
		if( m_cur_tick_time > 0 )
		{
			m_cur_tick_time = 0;
		}
		if( UILabelTips != null )
		{
			UILabelTips.text = tips;
		}
	}

	public void SetPause( bool pause )
	{
		m_pause = pause;
	}

	protected override void OnOpenTweenFinish ()
	{
		base.OnOpenTweenFinish ();
		m_cur_tick_time = 0.0f;
		OnUpdateSecond();
	}

	/// <summary>
	/// Example with Duration 3: ticks 0, 1 and 2 show 3, 2 and 1, and at tick 3 it resets to -1 and
	/// closes. Pausing skips ticks without losing the count.
	/// </summary>
	protected override void OnUpdateSecond ()
	{
		base.OnUpdateSecond ();
		if( m_cur_tick_time >= 0 && !m_pause )
		{
			if( m_cur_tick_time >= Duration )
			{
				m_cur_tick_time = -1;
				WaitToClose( true );
			}
			else
			{
				if( UILabelCountdown != null )
				{
					UILabelCountdown.text = Mathf.FloorToInt( Duration - m_cur_tick_time ).ToString();
				}
				if( UITweenCountdown != null )
				{
					UITweenCountdown.ResetToBeginning();
					UITweenCountdown.PlayForward();
				}
				m_cur_tick_time += 1.0f;
			}
		}
	}
}
