/*
 * Shows received rewards in one of two ways. With preset RewardList slots, it fills them in order
 * with the positive rewards and hides the rest. Otherwise it starts one coroutine per reward; each
 * spawns an item from PrefabItem, flies and spins it in, and then moves it into GridRoot.
 */
using UnityEngine;
using System.Collections;

public class UIGetReward : UIPopBase
{
    public GameObject PrefabItem;
    public UIGrid GridRoot;
    public System.Collections.Generic.List<UIRewardBase> RewardList;
    private float animtime = 0.3f;

    public void Create(System.Collections.Generic.Dictionary<int, int> rewards)
    {
        if (RewardList.Count > 0)
        {
            int index = 0;
            foreach (var kp in rewards)
            {
                // Example: three slots and rewards {A:5, B:0, C:2} put A in slot 0 and C in slot 1
                // and hide slot 2; zero counts take no slot.
                if (RewardList.Count > index)
                {
                    if (kp.Value > 0)
                    {
                        RewardList[index].Create(kp.Key, kp.Value);
                        ++index;
                    }
                }
                else
                {
                    break;
                }
            }
            for (int i = index; i < RewardList.Count; ++i)
            {
                RewardList[i].gameObject.SetActive(false);
            }
        }
        else if (null != PrefabItem && null != GridRoot)
        {
            int index = 0;
            foreach (var kp in rewards)
            {
                // Start times are staggered by animtime per reward: 0, 0.3, 0.6 s and so on.
                // Unlike the slot path, this path does not skip zero counts.
                StartCoroutine(WaitToCreateItem(kp.Key, kp.Value, animtime * index));
                index++;
            }
        }
    }

    private IEnumerator WaitToCreateItem(int productid, int count ,float delay)
    {
        if (null != PrefabItem && null != GridRoot)
        {
            yield return new WaitForSeconds(delay);
            // During the flight the item is parented to this window, so the grid's layout does not
            // move it until the reparent below.
            var obj = CommonLocal.CreateObject(PrefabItem, gameObject);
            var item = obj.GetComponent<UIRewardBase>();
            item.Create(productid, count);
            obj.transform.localPosition = new Vector3(0f, -300f, 0f);
            TweenScale ts = obj.AddComponent<TweenScale>();
            ts.from = Vector3.zero;
            ts.to = Vector3.one;
            ts.duration = animtime;
            TweenPosition tp = obj.AddComponent<TweenPosition>();
            tp.from = obj.transform.localPosition;
            tp.to = new Vector3(0f, 100f, 0f);
            tp.duration = animtime;
            TweenRotation tr = obj.AddComponent<TweenRotation>();
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 0f, -360f);
            tr.duration = 0.1f;
            // The Loop style spins one full turn every 0.1 s for as long as the tween stays
            // enabled.
            tr.style = UITweener.Style.Loop;
            // Waits for the 0.3 s scale and move plus 0.1 s. It then stops all tweens, returns the
            // rotation to its start and hands the item to the grid for layout.
            yield return new WaitForSeconds(animtime + 0.1f);
            ts.enabled = false;
            tp.enabled = false;
            tr.enabled = false;
            tr.ResetToBeginning();
            obj.transform.parent = GridRoot.transform;
            GridRoot.repositionNow = true;
        }
    }
}
