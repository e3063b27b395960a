/*
 * Runs the opening story as numbered steps: DlgId gives each step's dialog, DarkId lists the steps
 * shown on the dark screen, and ClickToNext says whether a finished step waits for a click.
 * OnClickNext advances a step and fades between the light and dark backgrounds. OnTweenAlphaFinish
 * then types the step's lines one per call, each followed by a two-second pause, and GoNext ends
 * the step. Step 13 offers a choice: agreeing swaps in the second avatar and goes on, while
 * refusing plays a closing line and loads the main scene, as does running past the last step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static PriroNex.Common.LocalData;

public class UIStoryOpenBoard : UIBase
{
    private enum AvatarAnimaStatus
    {
        None = 0,
        Idle = 1,
        Talk = 2,
        LookAroud = 3,
    }

    private List<DialogData> DialogList;
    /// <summary>
    /// Per step: false lets GoNext move on by itself, true waits for a click. Its count must equal
    /// DlgId's, or Start runs nothing.
    /// </summary>
    public List<bool> ClickToNext;
    /// <summary>
    /// Dialog id for each step. A value of 0 or less gives a step without lines.
    /// </summary>
    public List<int> DlgId;
    /// <summary>
    /// Indices of the steps shown on the dark screen, which use UILabelDark instead of the light
    /// labels.
    /// </summary>
    public List<int> DarkId;
    /// <summary>
    /// Light-screen labels, picked by a dialog line's AvatarID minus one.
    /// </summary>
    public List<UILabel> UILabelWordsList;
    public List<UISprite> UISpriteArrowList;
    public UILabel UILabelDark;
    public GameObject RootLight;
    public GameObject RootDark;
    public GameObject RootAvatar;
    public GameObject MyAvatarSpineOne;
    public GameObject MyAvatarSpineTwo;
    public UISprite UISpriteAvatar;
    public UITexture UITextureTableOne;
    public UITexture UITextureTableTwo;
    public GameObject RootBtn;
    public UIButton BtnOk;
    public UIButton BtnCancel;

    /// <summary>
    /// Starts at -1 so the first OnClickNext moves to step 0.
    /// </summary>
    private int m_cur_idx = -1;
    /// <summary>
    /// False from the start of a skippable line until its pause ends. A click after the typing is
    /// done, while this is false, ends the pause early.
    /// </summary>
    private bool m_b_istypefinish = true;
    private AvatarSpineController m_cur_avatar_spine = null;
    public Vector3 RootAvatarPosTwo = new Vector3(-159f, -124f, 0f);
    private bool m_b_show_dark = false;
    public string SpineTwoIdle = "Idle";
    public string SpineTwoLookAroud = "Animation";
    /// <summary>
    /// Index of the next line to show within the current step's dialog.
    /// </summary>
    private int m_cur_dlg_index = 0;
    /// <summary>
    /// True while a skippable line is typing; a click then completes the line at once.
    /// </summary>
    private bool m_b_istyping = false;

    /// <summary>
    /// Kept so that a click can stop the pending pause.
    /// </summary>
    private IEnumerator m_ienum_type_finish = null;

    protected override void Awake()
    {
        base.Awake();
        if(null != UILabelDark)
        {
            UILabelDark.gameObject.SetActive(false);
        }
        if(null != UITextureTableTwo)
        {
            UITextureTableTwo.gameObject.SetActive(false);
        }
        for(int i=0;i<UISpriteArrowList.Count;i++)
        {
            UISpriteArrowList[i].gameObject.SetActive(0==i);
        }
        if(null != RootLight)
        {
            TweenAlpha ta = RootLight.GetComponent<TweenAlpha>();
            if (null != ta)
            {
                ta.enabled = false;
            }
            // The light background starts hidden and the dark one shown, so the first light step
            // fades in from transparent.
            RootLight.SetActive(false);
        }
        if (null != RootDark)
        {
            TweenAlpha ta = RootDark.GetComponent<TweenAlpha>();
            if (null != ta)
            {
                ta.enabled = false;
            }
            RootDark.SetActive(true);
        }
        if (null != RootBtn)
        {
            RootBtn.SetActive(false);
        }

        RemoveTypewriterEffect();
        SetLightWordsStatus(-1);
    }
    protected override void Start()
    {
        base.Start();
        // Nothing starts when the two per-step lists differ in length.
        if(ClickToNext.Count!=DlgId.Count)
        {
            return;
        }
        OnClickNext();
    }
    public void OnClickNext()
    {
        if (null == RootLight || null == RootDark)
        {
            return;
        }
        // A click during a skippable line shows the whole line and starts its pause.
        if (m_b_istyping)
        {
            OnTyepWriterFnish();
            return;
        }
        // A click during that pause cancels it and shows the next line straight away.
        if(!m_b_istypefinish)
        {
            m_b_istypefinish = true;
            TryEnableRootBgCollider(false);
            if (null != m_ienum_type_finish)
            {
                StopCoroutine(m_ienum_type_finish);
            }
            OnTweenAlphaFinish();
            return;
        }

        m_cur_idx++;
        if (ClickToNext.Count > m_cur_idx)
        {
            TryEnableRootBgCollider(false);
            // The fade runs only when switching screens. Going dark fades the light background
            // from opaque to clear over the now active dark one, and going light fades it in.
            // Otherwise the step goes straight to OnTweenAlphaFinish.
            if(TryShowDarkScreen(m_cur_idx))
            {
                if(!RootDark.gameObject.activeSelf)
                {
                    RootDark.gameObject.SetActive(true);
                    if (null != UILabelDark)
                    {
                        UILabelDark.text = string.Empty;
                        UILabelDark.gameObject.SetActive(false);
                    }
                    SetLightWordsStatus(-1);

                    TweenAlpha ta = RootLight.GetComponent<TweenAlpha>();
                    if (null != ta)
                    {
                        ta.enabled = true;
                        ta.ResetToBeginning();
                        ta.from = 1f;
                        ta.to = 0f;
                        EventDelegate.Add(ta.onFinished, OnTweenAlphaFinish);
                        ta.PlayForward();
                    }
                    else
                    {
                        OnTweenAlphaFinish();
                    }
                }
                else
                {
                    OnTweenAlphaFinish();
                }
            }
            else
            {
                if (!RootLight.gameObject.activeSelf)
                {
                    RootLight.SetActive(true);
                    if (null != UILabelDark)
                    {
                        UILabelDark.text = string.Empty;
                        UILabelDark.gameObject.SetActive(false);
                    }
                    SetLightWordsStatus(-1);

                    TweenAlpha ta = RootLight.GetComponent<TweenAlpha>();
                    if (null != ta)
                    {
                        ta.enabled = true;
                        ta.ResetToBeginning();
                        ta.from = 0f;
                        ta.to = 1f;
                        EventDelegate.Add(ta.onFinished, OnTweenAlphaFinish);
                        ta.PlayForward();
                    }
                    else
                    {
                        OnTweenAlphaFinish();
                    }
                }
                else
                {
                    OnTweenAlphaFinish();
                }
            }
        }
        else
        {
            //Show Home UI
            Debug.Log("go home sceen.");

            CommonLocal.Instance.LoadMain(false);
        }
    }
    /// <summary>
    /// Settles which background shows, then shows the current step's next line. It runs after each
    /// background switch and again after each line's pause, so a step's lines appear one per call.
    /// </summary>
    private void OnTweenAlphaFinish()
    {
        if (null != RootDark)
        {
            RootDark.SetActive(m_b_show_dark);
        }
        if (null != RootLight)
        {
            RootLight.SetActive(!m_b_show_dark);
            UITexture light_tex = RootLight.GetComponent<UITexture>();
            Color light_alpha_color = light_tex.color;
            // Restores the full opacity that a fade may have left lower.
            light_alpha_color.a = 1f;
            light_tex.color = light_alpha_color;
        }
        // Steps 7 through 12 tint the light background and the first table black, and all other
        // steps tint them white; both colours are opaque.
        bool bblack_center_bg = m_cur_idx >= 7 && m_cur_idx <= 12;
        if (RootLight != null)
        {
            UITexture root_light_tex = RootLight.GetComponent<UITexture>();
            root_light_tex.color = bblack_center_bg ? new Color(0f, 0f, 0f) : new Color(1f, 1f, 1f);
        }
        if (UITextureTableOne != null)
        {
            UITexture tableone_tex = UITextureTableOne.GetComponent<UITexture>();
            tableone_tex.color = bblack_center_bg ? new Color(0f, 0f, 0f) : new Color(1f, 1f, 1f);
        }
        
        // Step 1 shows no lines, and GoNext ends it four seconds later.
        if(1==m_cur_idx)
        {
            StartCoroutine(WaitToGoNext(4f));
        }
        else if(13==m_cur_idx)
        {
            // Step 13 shows the agree and refuse buttons, unless it is a dark step, and puts the
            // offer text on the second light label.
            if (null != RootBtn)
            {
                RootBtn.SetActive(!m_b_show_dark);
            }
            if (UILabelWordsList.Count > 1)
            {
                UILabelWordsList[1].text = Localization.Get("GiveSoul");
            }
            ShowAvatarAnima(1);
        }
        else
        {
            int dlg_id = DlgId[m_cur_idx];
            if (dlg_id > 0)
            {
                DialogList = PriroNex.Common.LocalDataManager.Instance.DataBank.GetDialogDataList(dlg_id);
                if (DialogList != null && DialogList.Count > m_cur_dlg_index)
                {
                    DialogData data = DialogList[m_cur_dlg_index];
                    UILabel ulab = null;
                    // AvatarID picks the speaker's light label: 1 is the first label, 2 the
                    // second. A dark step always uses the dark label.
                    int words_id = data.AvatarID;
                    if (m_b_show_dark)
                    {
                        ulab = UILabelDark;
                    }
                    else
                    {
                        SetLightWordsStatus(words_id - 1);
                        if (UILabelWordsList.Count > (words_id - 1))
                        {
                            ulab = UILabelWordsList[words_id - 1];
                        }
                        ShowAvatarAnima(data.Animation);
                    }
                    // With no label for the speaker, the line goes straight to its pause as if it
                    // were already typed.
                    if (null != ulab)
                    {
                        // Only skippable lines arm the background colliders and the
                        // click-to-complete flags; other lines type to the end.
                        if(data.IsSkip)
                        {
                            TryEnableRootBgCollider(true);
                            m_b_istyping = true;
                            m_b_istypefinish = false;
                        }
                        ShowTypeWords(ulab, data.Words, data.Speed, true);
                    }
                    else
                    {
                        OnTyepWriterFnish();
                    }
                    // Each later call for the same step shows the next line, also after a line
                    // with no label to show it; GoNext resets the count to 0.
                    m_cur_dlg_index++;
                }
                else
                {
                    GoNext();
                }
            }
            else
            {
                GoNext();
            }
        }
    }
    /// <summary>
    /// Maps animation ids 0 to 3 to a name: sprite names for the first avatar, and after step 13
    /// the second avatar's idle or look-around names; any other id gives an empty name. While
    /// UISpriteAvatar exists, only the sprite changes. Once OnClickAgree destroys it, the spawned
    /// spine avatar plays the name in a loop, unless it is already playing that name.
    /// </summary>
    private void ShowAvatarAnima(int anima_id)
    {
        string ani_name = string.Empty;
        if (0 == anima_id)
        {
            ani_name = m_cur_idx > 13 ? SpineTwoIdle : "jiuqingren_d";
        }
        else if (1 == anima_id)
        {
            ani_name = m_cur_idx > 13 ? SpineTwoIdle : "jiuqingren_a";
        }
        else if (2 == anima_id)
        {
            ani_name = m_cur_idx > 13 ? SpineTwoIdle : "jiuqingren_b";
        }
        else if (3 == anima_id)
        {
            ani_name = m_cur_idx > 13 ? SpineTwoLookAroud : "jiuqingren_c";
        }
        if (null != UISpriteAvatar)
        {
            UISpriteAvatar.spriteName = ani_name;
        }
        else
        {
            if (null != m_cur_avatar_spine && m_cur_avatar_spine.PrevAnimName != ani_name)
            {
                float fdelay = 0f;
                m_cur_avatar_spine.PlayAnimation(0, ani_name, true, true, ref fdelay);
                m_cur_avatar_spine.CurMeshRenderer.sortingOrder = 1;
            }
        }
    }
    /// <summary>
    /// Puts the full text on the label and lets a TypewriterEffect, reused or newly added, reveal
    /// it. The speed is rounded up, so 7.2 gives 8 characters per second. With badd_callback the
    /// standard end handler is attached; OnClickRefuse passes false and attaches its own.
    /// </summary>
    private TypewriterEffect ShowTypeWords(UILabel label_current, string str_words, float speed, bool badd_callback)
    {
        TypewriterEffect twof = null;
        if (null != label_current)
        {
            if (!label_current.gameObject.activeSelf)
            {
                label_current.gameObject.SetActive(true);
            }
            label_current.text = str_words;
            twof = label_current.GetComponent<TypewriterEffect>();
            if (null == twof)
            {
                twof = label_current.gameObject.AddComponent<TypewriterEffect>();
            }
            if (null != twof)
            {
                twof.charsPerSecond = Mathf.CeilToInt(speed);
                if (badd_callback)
                {
                    EventDelegate.Add(twof.onFinished, OnTyepWriterFnish);
                }
            }
            else
            {
                if (badd_callback)
                {
                    OnTyepWriterFnish();
                }
            }
        }
        return twof;
    }
    private IEnumerator WaitToGoNext(float delay)
    {
        yield return new WaitForSeconds(delay);
        GoNext();
    }
    /// <summary>
    /// Ends the current step. A step that doesn't wait for a click advances at once through
    /// OnClickNext; otherwise the background colliders are armed and the step waits.
    /// </summary>
    private void GoNext()
    {
        m_cur_dlg_index = 0;
        bool bnext = ClickToNext[m_cur_idx];
        if (!bnext)
        {
            OnClickNext();
        }
        else
        {
            TryEnableRootBgCollider(true);
        }
    }
    /// <summary>
    /// Ends typing and completes any label still typing, then shows the next line after a
    /// two-second pause. The pause is stored so that a click can cut it short.
    /// </summary>
    private void OnTyepWriterFnish()
    {
        m_b_istyping = false;
        RemoveTypewriterEffect();
        m_ienum_type_finish = WaitToTypeWriterFinish(2f);
        StartCoroutine(m_ienum_type_finish);
    }
    private IEnumerator WaitToTypeWriterFinish(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_b_istypefinish = true;
        TryEnableRootBgCollider(false);
        OnTweenAlphaFinish();
    }
    /// <summary>
    /// Shows each label's whole line at once and removes its effect, so the next line gets a fresh
    /// one. The UILabelWordsList entries must be non-null.
    /// </summary>
    private void RemoveTypewriterEffect()
    {
        TypewriterEffect twf = null;
        for (int i = 0; i < UILabelWordsList.Count; i++)
        {
            twf = UILabelWordsList[i].GetComponent<TypewriterEffect>();
            if (null != twf)
            {
                UILabelWordsList[i].text = twf.FullText;
                Destroy(twf);
            }
        }
        if(null != UILabelDark)
        {
            twf = UILabelDark.GetComponent<TypewriterEffect>();
            if (null != twf)
            {
                UILabelDark.text = twf.FullText;
                Destroy(twf);
            }
        }
    }
    /// <summary>
    /// Both backgrounds must carry a BoxCollider2D, and both are switched together.
    /// </summary>
    private void TryEnableRootBgCollider(bool benable)
    {
        BoxCollider2D bg_collider = RootLight.GetComponent<BoxCollider2D>();
        bg_collider.enabled = benable;
        bg_collider = RootDark.GetComponent<BoxCollider2D>();
        bg_collider.enabled = benable;
    }
    /// <summary>
    /// Puts the requested background on top: dark gives the dark sprite depth -1 over the light
    /// texture at -2, and light gives the reverse.
    /// </summary>
    private void TryUpRootBgDepth(bool bdark)
    {
        UITexture light_tex = RootLight.GetComponent<UITexture>();
        UISprite dark_sprite = RootDark.GetComponent<UISprite>();
        if (null != light_tex)
        {
            light_tex.depth = bdark ? -2 : -1;
        }
        if (null != dark_sprite)
        {
            dark_sprite.depth = bdark ? -1 : -2;
        }
    }
    /// <summary>
    /// The answer is also stored in m_b_show_dark, which OnTweenAlphaFinish reads to pick the
    /// visible background.
    /// </summary>
    private bool TryShowDarkScreen(int id)
    {
        m_b_show_dark = false;
        for(int i=0;i<DarkId.Count;i++)
        {
            if(DarkId[i]==id)
            {
                m_b_show_dark = true;
                break;
            }
        }
        return m_b_show_dark;
    }
    /// <summary>
    /// Switches the scene to its second look: home background, second table, second arrow and the
    /// second spine avatar at RootAvatarPosTwo. Clearing this step's ClickToNext flag makes the
    /// following GoNext advance without a click.
    /// </summary>
    public void OnClickAgree()
    {
        if(null != RootBtn)
        {
            RootBtn.SetActive(false);
        }
        ChangeBGTexture(BGTextureEnum.home, 1);
        if(null != UITextureTableOne)
        {
            Destroy(UITextureTableOne.gameObject);
        }
        // Once this sprite is gone, ShowAvatarAnima drives the spine avatar instead.
        if(null != UISpriteAvatar)
        {
            Destroy(UISpriteAvatar.gameObject);
        }
        if(null != UITextureTableTwo)
        {
            UITextureTableTwo.gameObject.SetActive(true);
        }
        for (int i = 0; i < UISpriteArrowList.Count; i++)
        {
            UISpriteArrowList[i].gameObject.SetActive(1 == i);
        }
        
        if (null != RootAvatar)
        {
            RootAvatar.transform.localPosition = RootAvatarPosTwo;
        }

        if(null != MyAvatarSpineTwo)
        {
            GameObject go_avatar = CommonLocal.CreateObject(MyAvatarSpineTwo, RootAvatar);
            m_cur_avatar_spine = go_avatar.GetComponent<AvatarSpineController>();
            if (null != m_cur_avatar_spine)
            {
                float fdelay = 0f;
                m_cur_avatar_spine.PlayAnimation(0, SpineTwoIdle, true, true, ref fdelay);
            }
        }

        ClickToNext[m_cur_idx] = false;
        StartCoroutine(WaitToGoNext(0f));
    }
    /// <summary>
    /// Forces the dark screen and reruns the step display, then types the first line of a fixed
    /// dialog on the dark label at 10 characters per second. The main scene loads one second after
    /// that line ends, or one second later if no line exists.
    /// </summary>
    public void OnClickRefuse()
    {
        if (null != RootBtn)
        {
            RootBtn.SetActive(false);
        }
        m_b_show_dark = true;
        OnTweenAlphaFinish();
        DialogList = PriroNex.Common.LocalDataManager.Instance.DataBank.GetDialogDataList(121);
        if(DialogList!=null && DialogList.Count>0)
        {
            TypewriterEffect twof = ShowTypeWords(UILabelDark, DialogList[0].Words, 10f, false);
            if (null != twof)
            {
                EventDelegate.Add(twof.onFinished, OnTyepWriterFnishEnterHome);
            }
            else
            {
                OnTyepWriterFnishEnterHome();
            }
        }
        else
        {
            OnTyepWriterFnishEnterHome();
        }
    }
    /// <summary>
    /// Loads the light background from Resources under BG/. The match type appends the grade, so
    /// match with grade 2 loads BG/match2, and other types use the bare name; a missing texture
    /// keeps the current one.
    /// </summary>
    public void ChangeBGTexture(BGTextureEnum bgtype, int grade)
    {
        if (null != RootLight)
        {
            UITexture bgtexture = RootLight.GetComponent<UITexture>();
            if (null != bgtexture)
            {
                string str_name = string.Empty;
                if (bgtype == BGTextureEnum.match)
                {
                    str_name = bgtype.ToString() + grade;
                }
                else
                {
                    str_name = bgtype.ToString();
                }
                Texture tex = Resources.Load<Texture>("BG/" + str_name);
                if (tex != null) bgtexture.mainTexture = tex;
            }
        }
    }
    private void OnTyepWriterFnishEnterHome()
    {
        StartCoroutine(WaitToShowHome(1f));
    }
    private IEnumerator WaitToShowHome(float delay)
    {
        yield return new WaitForSeconds(delay);
        //Show Home UI
        CommonLocal.Instance.LoadMain(false);
    }
    /// <summary>
    /// After one second the dark label shows GAME OVER in red, and two seconds later the login
    /// scene loads.
    /// </summary>
    private void OnTyepWriterFnishGameOver()
    {
        StartCoroutine(WaitToShowGameOver(1f));
    }
    private IEnumerator WaitToShowGameOver(float delay)
    {
        yield return new WaitForSeconds(delay);
        if(null != UILabelDark)
        {
            UILabelDark.pivot = UIWidget.Pivot.Center;
            UILabelDark.text = "GAME OVER";
            UILabelDark.color = Color.red;
        }
        StartCoroutine(WaitToReLogin(2f));
    }
    private IEnumerator WaitToReLogin(float delay)
    {
        yield return new WaitForSeconds(delay);
        CommonLocal.Instance.LoadLogin();
    }
    /// <summary>
    /// Shows only the label at index and clears the text of the rest; -1 hides and clears all of
    /// them.
    /// </summary>
    private void SetLightWordsStatus(int index)
    {
        for(int i=0;i<UILabelWordsList.Count;i++)
        {
            UILabelWordsList[i].gameObject.SetActive(i == index);
            if(!UILabelWordsList[i].gameObject.activeSelf)
            {
                UILabelWordsList[i].text = string.Empty;
            }
        }
    }
}
