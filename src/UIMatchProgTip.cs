using System.Collections;
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

/// <summary>
/// The tip that rises over a player on a match event, naming the event, and then goes away.
/// </summary>
public class UIMatchProgTip : MonoBehaviour
{
    public UILabel UILabelTip;
    public TweenPosition TweenFly;
    public float LifeTime = 1f;

    public void Create(MatchProgInst inst, UIPlayerItem item, bool fly)
    {
        MatchEventData data = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataByKey(inst.ProtoID);
        if (UILabelTip != null && data != null)
        {
            UILabelTip.text = data.Name;
        }
        if (fly && TweenFly != null)
        {
            TweenFly.ResetToBeginning();
            TweenFly.PlayForward();
        }
        StartCoroutine(WaitToDestroy(LifeTime));
    }

    IEnumerator WaitToDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }
}
