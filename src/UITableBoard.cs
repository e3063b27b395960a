/*
 * Runs a prize wheel panel in a free or a paid mode. Create sets the mode and must run before
 * Start, because Start reads it to pick prices and wheel slots. The spin buttons submit a request,
 * and OnRunTable handles the reply. A single prize that matches a slot starts a spin, which Update
 * animates on RootItem's z angle until ShowReward runs. Any other reply shows its prizes at once.
 * ShowReward also asks for fresh club data, and in free mode the panel closes when that data
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;

using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UITableBoard : UIBase {

    public UILabel UILabelTip;

    public UILabel UILabelPrice1;
    public UILabel UILabelPrice10;
    public UILabel UILabelPrice50;

    public GameObject PrefabItem;
    public GameObject RootItem;

    public UIButton UIBtnOne;
    public List<UIButton> UIButtonList;

    private GoodsData m_gdata1;
    private GoodsData m_gdata10;
    private GoodsData m_gdata50;

    private bool m_isfree = false;

    private bool m_b_start_rotate = false;

    private List<UITableBoardItem> m_item_list = new List<UITableBoardItem>();

    private List<int> m_idlist = null;

    /// <summary>
    /// Spring strength passed to NGUIMath.SpringLerp for the slow end of a spin.
    /// </summary>
    private float strength_rotate = 2f;

    /// <summary>
    /// Resting angle of the wheel, accumulated spin after spin; it starts at one full turn.
    /// </summary>
    private Vector3 m_target = new Vector3(0, 0, -360);
    /// <summary>
    /// Angle reached so far in the current spin.
    /// </summary>
    private Vector3 m_target_current = Vector3.zero;
    private Vector3 m_after = Vector3.one;

	public void Create ( bool isfree ) {
        m_isfree = isfree;

        if (null != UILabelTip) {
            UILabelTip.gameObject.SetActive(m_isfree);
        }

        UpdateBtnStatus(true);
    }

    private void UpdateBtnStatus(bool show)
    {
        // The multi-spin buttons appear only in paid mode, while UIBtnOne depends on show alone.
        bool v_show = show && !m_isfree;
        for (int i = 0; i < this.UIButtonList.Count; i++)
        {
            SetButtonStatus(UIButtonList[i], v_show);
        }
        if (this.UIBtnOne != null)
        {
            SetButtonStatus(UIBtnOne, show);
        }
    }

	protected override void Start () {
        base.Start();

        m_gdata1 = LocalDataManager.Instance.DataBank.GetGoodsDataByTypeAndCount(ProductTypeEnum.RunTable, 1);
        if (UILabelPrice1 != null) {
            if (m_gdata1 != null) {
                if (m_isfree) {
                    UILabelPrice1.gameObject.SetActive(false);
                }
                else {
                    UILabelPrice1.text = m_gdata1.Price.ToString();
                }
            }
            else {
                UILabelPrice1.gameObject.SetActive(false);
            }
        }

        m_gdata10 = LocalDataManager.Instance.DataBank.GetGoodsDataByTypeAndCount(ProductTypeEnum.RunTable, 10);
        if (UILabelPrice10 != null && m_gdata10 != null) {
            UILabelPrice10.text = m_gdata10.Price.ToString();
        }
       
        m_gdata50 = LocalDataManager.Instance.DataBank.GetGoodsDataByTypeAndCount(ProductTypeEnum.RunTable, 50);
        if (UILabelPrice50 != null && m_gdata50 != null) {
            UILabelPrice50.text = m_gdata50.Price.ToString();
        }

        CreateItem();
    }

    private void CreateItem () {
        if (null != PrefabItem && null != RootItem) {
            List<TableItemData> dlist = LocalDataManager.Instance.DataBank.TableItemDB.GetDataListByKey("Type", (m_isfree) ? 1 : 0); 
            for (int i = 0; i < dlist.Count; i++) {
                // At most 12 slots are built, and 12 slots 30 degrees apart fill one circle.
                if (i >= 12) {
                    break;
                }
                float delta = -30.0f;
                GameObject go = CommonLocal.CreateObject(PrefabItem, RootItem);

                UITableBoardItem item = go.GetComponent<UITableBoardItem>();
                // Slot i sits at -30*i degrees, so slot 3 is at -90.
                item.Create(i, dlist[i], delta * i);
                m_item_list.Add(item);
            }
        }
    }

	protected override void Update () {
        base.Update();

        float delta = Time.deltaTime;

        if (m_b_start_rotate) {
            // Reset each frame; one of the two branches below always sets it again.
            m_after = Vector3.zero;

            // While more than 160 degrees remain, the angle drops a fixed 4 degrees per frame.
            // Inside 160 degrees, SpringLerp eases it onto the target.
            if (m_target_current.z - m_target.z < 160f) {
                m_after = NGUIMath.SpringLerp(m_target_current, m_target, strength_rotate, delta);
                m_target_current = m_after;
            }
            else {
                m_target_current.z += -4f;
                m_after = m_target_current;
            }

            // Within 0.1 degrees the wheel snaps to the target and stops, the buttons return, and
            // any stored prizes are shown.
            if ((m_after - m_target).sqrMagnitude < 0.01f) {
                m_after = m_target;
                m_b_start_rotate = false;
                UpdateBtnStatus(true);

                if (m_idlist != null) {
                    ShowReward(m_idlist);
                }

                Debug.Log("Rotate finished");
            }
            RootItem.transform.localEulerAngles = m_after;
        }
    }


    public void OnClickRun1 () {
        DoClickRun(m_gdata1);
    }

    public void OnClickRun10 () {
        DoClickRun(m_gdata10);
    }

    public void OnClickRun50 () {
        DoClickRun(m_gdata50);
    }

    /// <summary>
    /// Price is checked against gems before submitting, except for the free spin, which takes none;
    /// a missing goods row also falls through to the not-enough-gems dialog.
    /// </summary>
    void DoClickRun(GoodsData gdata) {
        if (gdata != null && (m_isfree || MyTribe.Diamond >= gdata.Price))
        {

            if (TryDoSubmit("OnClickRun"))
            {
               TribeInfoParser.SubmitRunTable(MyTribe.ID, m_isfree, gdata.Count, this.OnRunTable);
               DCEvent.onEvent("大转盘", gdata.Name);
            }
        }
        else {
            UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Diamond, false);
        }
    }
	
    void OnRunTable (List<int> idlist) {
        FinishSubmit("OnClickRun");
        // Cleared first, so an empty or null reply leaves nothing for the end of a spin to show.
        this.m_idlist = null;
        if (idlist != null && idlist.Count > 0) {
            this.m_idlist = idlist;
            if (idlist.Count == 1) {
                TableItemData itemdata = LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(idlist[0]);
                if (itemdata != null) {
                    for (int i = 0; i < m_item_list.Count; i++) {
                        UITableBoardItem item = m_item_list[i];

                        if (item.MyTableItemData != null &&
                            item.MyTableItemData.ItemID == itemdata.ItemID &&
                            item.MyTableItemData.ItemCount == itemdata.ItemCount) {
                            Debug.Log("Item Rotate = " + item.Rotate.ToString() + "Item Count = " + item.MyTableItemData.ItemCount);
                            // Angle that brings slot Index to where slot 0 starts, for example
                            // -360 + 90 = -270 for Index 3.
                            float rotate = -360 - -30 * item.Index;
                            Vector3 v_target = new Vector3(0, 0, rotate);
                            Debug.Log("Final Root Rotate = " + v_target.z);
                            // Both angles become slot numbers from 1 to 12. C# % keeps the sign of
                            // the dividend, so -270 % 360 = -270, which gives 9, and -360 gives 0,
                            // which becomes 12.
                            int old_index = - (((int)(m_target.z) % 360)) / 30;
                            int new_index = - (((int)(v_target.z) % 360)) / 30;
                            if (old_index == 0) {
                                old_index = 12;
                            }
                            if (new_index == 0) {
                                new_index = 12;
                            }
                            // Number of slots still to turn, always forward. Going from 12 to 9
                            // gives -3 + 12 = 9.
                            int dis = new_index - old_index;
                            if (dis < 0) {
                                dis += 12;
                            }
                            // The new spin starts from the previous resting angle.
                            m_target_current = m_target;
                            // Two full turns plus the slot distance. Starting from -360 with dis
                            // 9, the target is -1350, whose slot number is again 9.
                            m_target += new Vector3(0, 0, -720) + new Vector3(0, 0, -dis * 30); 
                            m_b_start_rotate = true;
                            UpdateBtnStatus(false);

                            break;
                        }
                    }
                }
                // A prize on no slot of the wheel is shown at once, with no turn.
                if (!m_b_start_rotate) {
                    ShowReward(idlist);
                }
            }
            else {
                // Several prizes are shown without a spin.
                ShowReward(idlist);
            }
        }

    }

    void ShowReward (List<int> idlist) {
        if (idlist != null && idlist.Count > 0) {
            Dictionary<int, int> rew_dic = new Dictionary<int, int>();
            TableItemData itemdata = null;

            for (int i = 0; i < idlist.Count; i++) {
                itemdata = LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(idlist[i]);
                if (itemdata != null) {
                    // Repeated item ids add up, so two 100-count rows of the same item give 200.
                    // Ids with no table row are skipped.
                    if (!rew_dic.ContainsKey(itemdata.ItemID)) {
                        rew_dic[itemdata.ItemID] = itemdata.ItemCount;
                    }
                    else {
                        rew_dic[itemdata.ItemID] += itemdata.ItemCount;
                    }
                }
            }
            if (rew_dic.Count > 0) {
                UIManger.Instance.ShowGetReward(rew_dic);
            }
        }

        // Runs even when no prize was shown.
        UpdateTable();
    }

    void UpdateTable () {
        TribeInfoParser.SubmitGetInst(MyTribe.ID, this.OnGetInst);
    }

    /// <summary>
    /// The returned club data is not read here; only the free-mode close depends on the reply.
    /// </summary>
    void OnGetInst (TribeInst inst) {
        if (m_isfree) {
            CloseUI(true);
        }
    }
}
