/*
 * Wraps a Spine SkeletonAnimation on the same GameObject to play character animations, swap slot
 * attachments by team and state, and tint the whole skeleton over time. Logical names such as
 * "Attack" or "Walk" go through ParseAnimationName to inspector-set clip names, are checked with
 * HasAnimationClip, and are started by PlayAnimation or PlayLoopAnimation. Those methods record
 * each TrackEntry in a list that OnAnimationEnd prunes. InitialAwake runs first: it caches bounds
 * and bones and subscribes to the animation-state events that OnDestroy removes. SetColor or
 * FlashColor stage a colour change, and Update advances it each frame.
 */
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Because of ExecuteInEditMode, Awake, Update and OnDestroy also run in the editor, so event
/// hookup and colour fades happen outside play mode too.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(SkeletonAnimation))]
public class AvatarSpineController : MonoBehaviour
{
    public delegate void DgtOnAnimationComplete(string aname);

    public delegate void DgtOnAnimationEnd(string aname);

    /// <summary>
    /// Receives the Spine event's data name, not an animation name; see OnHandleEvent.
    /// </summary>
    public delegate void DgtOnAnimationEvent(string aname);

    /// <summary>
    /// PlayAnimation uses this time scale when the caller passes no positive duration.
    /// </summary>
    [HideInInspector]
    public float DefaultAnimSpeed = 1f;

    public DgtOnAnimationComplete OnSpineAnimationComplete;

    public DgtOnAnimationEnd OnSpineAnimationEnd;

    public DgtOnAnimationEvent OnAnimationEvent;

    /// <summary>
    /// InitialAwake fills this from the same GameObject when it is left unset.
    /// </summary>
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// MySkeleton caches this the first time it is read while skeletonAnimation is set.
    /// </summary>
    private Skeleton m_skeleton;

    /// <summary>
    /// PlayRandomAnimationDie picks one entry at random; an empty list plays nothing.
    /// </summary>
    [SpineAnimation]
    public List<string> DieList;

    /// <summary>
    /// GetRandomAnimationAttack picks from this, also when "Attack" is resolved by
    /// ParseAnimationName.
    /// </summary>
    [SpineAnimation]
    public List<string> AttackList;

    [SpineAnimation]
    public List<string> IdleList;

    /// <summary>
    /// PlayRandomAnimationLeaderIdle falls back to IdleList when this is empty.
    /// </summary>
    [SpineAnimation]
    public List<string> LeaderIdleList;

    /// <summary>
    /// This and the single clip names below replace the matching logical name in
    /// ParseAnimationName.
    /// </summary>
    [SpineAnimation]
    public string Walk;

    [SpineAnimation]
    public string ToRage;

    [SpineAnimation]
    public string Cheer;

    [SpineAnimation]
    public string Dizzy;

    [SpineAnimation]
    public string Hard1;

    [SpineAnimation]
    public string Hard2;

    [SpineAnimation]
    public string Hard3;

    [SpineAnimation]
    public string HitUp;

    [SpineAnimation]
    public string FallDown;

    [SpineAnimation]
    public string GetUp;

    [SpineAnimation]
    public string Work;

    [SpineAnimation]
    public string Call;

    /// <summary>
    /// InitialAwake resolves this and the two names below into BoneFire, BoneHit and BoneSpine; an
    /// empty name leaves its bone unset.
    /// </summary>
    [SpineBone("", "skeletonRenderer")]
    public string FireBoneName;

    [SpineBone("", "skeletonRenderer")]
    public string HitBoneName;

    [SpineBone("", "skeletonRenderer")]
    public string SpineBoneName;

    /// <summary>
    /// Indexed by team number; each entry lists attachment swaps, each tagged with a state.
    /// </summary>
    public List<AttachPairList> TeamAttachmentList;

    [HideInInspector]
    public Bone BoneFire;

    [HideInInspector]
    public Bone BoneHit;

    [HideInInspector]
    public Bone BoneSpine;

    private MeshRenderer m_mesh_render;

    private Bounds m_bounds;

    private bool m_initialed_delegates;

    /// <summary>
    /// The clip most recently started here; PlayAnimation and PlayLoopAnimation won't restart it
    /// unless forced, and ClearPrevAnimName resets it.
    /// </summary>
    private string m_prev_anim_name = string.Empty;

    /// <summary>
    /// InitialAwake resets this and m_cur_attach_team to -1; ChangeAttachByTeam applies swaps only
    /// when the team or state differs from these.
    /// </summary>
    private int m_cur_attach_state = -1;

    private int m_cur_attach_team = -1;

    private string m_last_idle_name = string.Empty;

    private string m_last_die_name = string.Empty;

    /// <summary>
    /// Track entries started here that Spine hasn't ended yet; ChangeAnimSpeed rescales them and
    /// the playing queries search them.
    /// </summary>
    private List<TrackEntry> m_anim_entry_list = new List<TrackEntry>();

    /// <summary>
    /// Used as a set, with each key equal to its value, of clip names already found in the skeleton
    /// data; names not found aren't stored, so they are scanned again on every call.
    /// </summary>
    private Dictionary<string, string> m_anim_names = new Dictionary<string, string>();

    /// <summary>
    /// Time spent in the current colour phase; it stays -1 until a fade begins.
    /// </summary>
    private float m_color_tick_time = -1f;

    /// <summary>
    /// Length of the current fade phase; Update runs the colour logic only while this or the stay
    /// time is positive, and sets both to -1 when the change ends.
    /// </summary>
    private float m_color_total_time = -1f;

    /// <summary>
    /// How long a flash holds its colour between fading in and fading out.
    /// </summary>
    private float m_color_stay_time = -1f;

    /// <summary>
    /// The colour a SetColor fade ends on, and the colour a flash fades back to.
    /// </summary>
    private Color m_set_target_color = Color.white;

    /// <summary>
    /// Peak colour of a flash; after the hold it becomes the start colour of the fade-out.
    /// </summary>
    private Color m_flash_target_color = Color.white;

    /// <summary>
    /// Start colour of the current phase, from which Update interpolates.
    /// </summary>
    private Color m_cur_color = Color.white;

    private FlashStepEnum m_cur_flashstep;

    private ChangeColorTypeEnum m_cur_flashtype;

    private float m_cur_animspeed = 1f;

    /// <summary>
    /// Called once when a one-way fade ends; a FlashColor call made mid-fade calls it early.
    /// </summary>
    private EventDelegate.Callback m_callback_onfinish;

    public float CurAnimSpeed
    {
        get { return m_cur_animspeed; }
    }

    /// <summary>
    /// Null until skeletonAnimation is set and has built its skeleton.
    /// </summary>
    private Skeleton MySkeleton
    {
        get
        {
            if (m_skeleton == null && skeletonAnimation != null) m_skeleton = skeletonAnimation.skeleton;
            return m_skeleton;
        }
    }

    public MeshRenderer CurMeshRenderer
    {
        get { return m_mesh_render; }
    }

    public string PrevAnimName
    {
        get { return m_prev_anim_name; }
    }

    public Bounds MyBounds
    {
        get { return m_bounds; }
    }

    /// <summary>
    /// Starts with a zero-size box at the renderer's centre and grows it to the renderer's world
    /// bounds, so MyBounds ends up equal to them; it does nothing without a MeshRenderer on that
    /// object.
    /// </summary>
    public void CalcBounds()
    {
        if (skeletonAnimation != null)
        {
            if (m_mesh_render == null) m_mesh_render = skeletonAnimation.GetComponent<MeshRenderer>();
            if (m_mesh_render != null)
            {
                var v = m_mesh_render.bounds.center;
                m_bounds = new Bounds(v, Vector3.zero);
                m_bounds.Encapsulate(m_mesh_render.bounds);
            }
        }
    }

    private void Awake()
    {
        InitialAwake();
    }

    /// <summary>
    /// Public so it can be run again. Each call resets the skeleton to an unflipped setup pose and
    /// looks up the bones again, while m_initialed_delegates keeps the four state handlers from
    /// being added twice.
    /// </summary>
    public void InitialAwake()
    {
        if (skeletonAnimation == null) skeletonAnimation = GetComponent<SkeletonAnimation>();
        if (skeletonAnimation != null)
        {
            CalcBounds();
            if (MySkeleton != null)
            {
                MySkeleton.FlipX = false;
                MySkeleton.SetToSetupPose();
                if (!string.IsNullOrEmpty(FireBoneName)) BoneFire = MySkeleton.FindBone(FireBoneName);
                if (!string.IsNullOrEmpty(HitBoneName)) BoneHit = MySkeleton.FindBone(HitBoneName);
                if (!string.IsNullOrEmpty(SpineBoneName)) BoneSpine = MySkeleton.FindBone(SpineBoneName);
            }

            if (skeletonAnimation.state != null && !m_initialed_delegates)
            {
                m_initialed_delegates = true;
                skeletonAnimation.state.Event += OnHandleEvent;
                skeletonAnimation.state.Start += OnAnimationStart;
                skeletonAnimation.state.Complete += OnAnimationComplete;
                skeletonAnimation.state.End += OnAnimationEnd;
            }

            // Resetting to -1 makes the next ChangeAttachByTeam apply even for the team and state
            // used before.
            m_cur_attach_state = -1;
            m_cur_attach_team = -1;
        }
    }

    /// <summary>
    /// Finds the slot by name and gives it the attachment that the path resolves to in
    /// skeletonDataAsset.
    /// </summary>
    private void ChangeAttachment(string targetSlot, string attachmentPath)
    {
        if (skeletonAnimation != null && !string.IsNullOrEmpty(targetSlot))
        {
            var myslot = MySkeleton.FindSlot(targetSlot);
            myslot.Attachment = SpineAttachment.GetAttachment(attachmentPath, skeletonAnimation.skeletonDataAsset);
        }
    }

    /// <summary>
    /// For team 1 and state 2, every AttachPair in TeamAttachmentList[1] whose State is 2 is
    /// applied; a team at or beyond the list's count changes nothing.
    /// </summary>
    public void ChangeAttachByTeam(int team, int state)
    {
        if (m_cur_attach_team != team || m_cur_attach_state != state)
        {
            if (TeamAttachmentList != null && TeamAttachmentList.Count > team)
            {
                var plist = TeamAttachmentList[team];
                for (var j = 0; j < plist.MyList.Count; j++)
                {
                    var atp = plist.MyList[j];
                    if (atp.State == state) ChangeAttachment(atp.targetSlot, atp.attachmentPath);
                }
            }
        }
    }

    /// <summary>
    /// Removes the four handlers InitialAwake added, and only if they were added.
    /// </summary>
    private void OnDestroy()
    {
        if (skeletonAnimation != null && skeletonAnimation.state != null && m_initialed_delegates)
        {
            m_initialed_delegates = false;
            skeletonAnimation.state.Event -= OnHandleEvent;
            skeletonAnimation.state.Start -= OnAnimationStart;
            skeletonAnimation.state.Complete -= OnAnimationComplete;
            skeletonAnimation.state.End -= OnAnimationEnd;
        }
    }

    public string LastIdleName
    {
        get { return m_last_idle_name; }
    }

    /// <summary>
    /// Picks a clip uniformly and plays it looping and unforced on track 0, so the idle already
    /// playing isn't restarted; with an empty list it returns the previous idle name.
    /// </summary>
    public string PlayRandomAnimationIdle()
    {
        if (IdleList.Count > 0)
        {
            var ri = new System.Random();
            var index = ri.Next(0, IdleList.Count);
            m_last_idle_name = IdleList[index];
            // A zero duration makes PlayAnimation use DefaultAnimSpeed and the clip's own length.
            float temp_dur = 0;
            PlayAnimation(0, m_last_idle_name, false, true, ref temp_dur);
        }

        return m_last_idle_name;
    }

    public string PlayRandomAnimationLeaderIdle()
    {
        if (LeaderIdleList.Count > 0)
        {
            var ri = new System.Random();
            var index = ri.Next(0, LeaderIdleList.Count);
            m_last_idle_name = LeaderIdleList[index];
            float temp_dur = 0;
            PlayAnimation(0, m_last_idle_name, false, true, ref temp_dur);
        }
        else m_last_idle_name = PlayRandomAnimationIdle();

        return m_last_idle_name;
    }

    public string LastDieName
    {
        get { return m_last_die_name; }
    }

    /// <summary>
    /// Played forced and non-looping, so it restarts even when the same die clip was the last one
    /// played.
    /// </summary>
    public string PlayRandomAnimationDie()
    {
        if (DieList.Count > 0)
        {
            var ri = new System.Random();
            var index = ri.Next(0, DieList.Count);
            m_last_die_name = DieList[index];
            float temp_dur = 0;
            PlayAnimation(0, m_last_die_name, true, false, ref temp_dur);
        }

        return m_last_die_name;
    }

    /// <summary>
    /// Maps a logical name to its configured clip and sets whether it loops; any other name passes
    /// through unchanged and leaves loop as given. For example, "Walk" becomes the Walk field with
    /// loop true, and "Attack" becomes a random AttackList entry with loop false.
    /// </summary>
    public void ParseAnimationName(ref string nextAnimation, ref bool loop)
    {
        switch (nextAnimation)
        {
            case "Attack":
                nextAnimation = GetRandomAnimationAttack();
                loop = false;
                break;
            case "Walk":
                nextAnimation = Walk;
                loop = true;
                break;
            case "Work":
                nextAnimation = Work;
                loop = true;
                break;
            case "Call":
                nextAnimation = Call;
                loop = false;
                break;
            case "ToRage":
                nextAnimation = ToRage;
                loop = false;
                break;
            case "Cheer":
                nextAnimation = Cheer;
                loop = true;
                break;
            case "HitUp":
                nextAnimation = HitUp;
                loop = false;
                break;
            case "FallDown":
                nextAnimation = FallDown;
                loop = false;
                break;
            case "Dizzy":
                nextAnimation = Dizzy;
                loop = true;
                break;
            case "GetUp":
                nextAnimation = GetUp;
                loop = false;
                break;
            case "Hard1":
                nextAnimation = Hard1;
                loop = false;
                break;
            case "Hard2":
                nextAnimation = Hard2;
                loop = false;
                break;
            case "Hard3":
                nextAnimation = Hard3;
                loop = false;
                break;
        }
    }

    /// <summary>
    /// Forwards the name of the fired Spine event to OnAnimationEvent.
    /// </summary>
    private void OnHandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (OnAnimationEvent != null) OnAnimationEvent.Invoke(e.Data.Name);
    }

    private void OnAnimationStart(TrackEntry trackEntry)
    {
    }

    /// <summary>
    /// Poses the skeleton at the clip's full duration, its last frame, before telling listeners;
    /// for a looping clip Spine raises this at the end of each loop.
    /// </summary>
    private void OnAnimationComplete(TrackEntry trackEntry)
    {
        MySkeleton.PoseWithAnimation(trackEntry.Animation.Name, trackEntry.Animation.Duration, false);
        if (OnSpineAnimationComplete != null) OnSpineAnimationComplete.Invoke(trackEntry.Animation.Name);
    }

    /// <summary>
    /// Spine ends an entry when it is replaced or cleared; the entry is dropped from the list
    /// before listeners hear of it.
    /// </summary>
    private void OnAnimationEnd(TrackEntry trackEntry)
    {
        if (m_anim_entry_list.Contains(trackEntry)) m_anim_entry_list.Remove(trackEntry);
        if (OnSpineAnimationEnd != null) OnSpineAnimationEnd.Invoke(trackEntry.Animation.Name);
    }

    /// <summary>
    /// Returns an empty string when AttackList is empty.
    /// </summary>
    public string GetRandomAnimationAttack()
    {
        var attack_name = string.Empty;
        if (AttackList.Count > 0)
        {
            var ri = new System.Random();
            var index = ri.Next(0, AttackList.Count);
            attack_name = AttackList[index];
        }

        return attack_name;
    }

    /// <summary>
    /// HasAnimationClip resolves the name itself, so both logical and clip names pass the check.
    /// loop starts true, but ParseAnimationName may clear it, as for "Attack". A timescale of 0 or
    /// less keeps the entry's own scale, and m_cur_animspeed isn't changed. The return value is the
    /// resolved name, or the input unchanged when the clip is missing.
    /// </summary>
    public string PlayLoopAnimation(int track, string nextAnimation, bool force, float timescale)
    {
        if (skeletonAnimation != null && skeletonAnimation.state != null && !string.IsNullOrEmpty(nextAnimation) &&
            HasAnimationClip(nextAnimation))
        {
            var loop = true;
            ParseAnimationName(ref nextAnimation, ref loop);
            if (m_prev_anim_name.CompareTo(nextAnimation) != 0 || force)
            {
                var entry = skeletonAnimation.state.SetAnimation(track, nextAnimation, loop);
                if (timescale > 0) entry.TimeScale = timescale;
                m_prev_anim_name = nextAnimation;
                m_anim_entry_list.Add(entry);
            }
        }

        return nextAnimation;
    }

    /// <summary>
    /// duration is both input and output. For a 2 s clip, a duration of 0.5 gives TimeScale 4, so
    /// the clip finishes in 0.5 s. A duration of 0 uses DefaultAnimSpeed and writes 2 back. When
    /// nothing is played, duration is left unchanged.
    /// </summary>
    public string PlayAnimation(int track, string nextAnimation, bool force, bool loop, ref float duration)
    {
        if (skeletonAnimation != null && skeletonAnimation.state != null && !string.IsNullOrEmpty(nextAnimation) &&
            HasAnimationClip(nextAnimation))
        {
            ParseAnimationName(ref nextAnimation, ref loop);
            if (m_prev_anim_name.CompareTo(nextAnimation) != 0 || force)
            {
                var entry = skeletonAnimation.state.SetAnimation(track, nextAnimation, loop);
                if (duration > 0)
                {
                    m_cur_animspeed = entry.Animation.Duration / duration;
                    entry.TimeScale = m_cur_animspeed;
                }
                else
                {
                    m_cur_animspeed = DefaultAnimSpeed;
                    entry.TimeScale = m_cur_animspeed;
                    duration = entry.Animation.Duration;
                }

                m_prev_anim_name = nextAnimation;
                m_anim_entry_list.Add(entry);
            }
        }

        return nextAnimation;
    }

    /// <summary>
    /// Applies to every tracked entry, whatever its track, and is skipped when the speed is
    /// approximately unchanged.
    /// </summary>
    public void ChangeAnimSpeed(float speed)
    {
        if (!Mathf.Approximately(CurAnimSpeed, speed))
        {
            m_cur_animspeed = speed;
            for (var j = 0; j < m_anim_entry_list.Count; j++) m_anim_entry_list[j].TimeScale = speed;
        }
    }

    public void ClearPrevAnimName()
    {
        m_prev_anim_name = string.Empty;
    }

    /// <summary>
    /// True while any tracked entry named m_prev_anim_name hasn't ended, even if it is a
    /// non-looping clip that has already completed.
    /// </summary>
    public bool IsLastAnimationPlaying()
    {
        var isplaying = false;
        if (!string.IsNullOrEmpty(m_prev_anim_name))
            for (var i = 0; i < m_anim_entry_list.Count; i++)
            {
                var trackEntry = m_anim_entry_list[i];
                if (trackEntry.Animation.Name.CompareTo(m_prev_anim_name) == 0)
                {
                    isplaying = true;
                    break;
                }
            }

        return isplaying;
    }

    /// <summary>
    /// Accepts logical names. A non-looping entry counts until it completes, and a looping one
    /// until Spine ends it.
    /// </summary>
    public bool IsAnimationPlaying(string anim_name)
    {
        var isplaying = false;
        var loop = true;
        ParseAnimationName(ref anim_name, ref loop);
        for (var i = 0; i < m_anim_entry_list.Count; i++)
        {
            var trackEntry = m_anim_entry_list[i];
            if (trackEntry.Animation.Name.CompareTo(anim_name) == 0)
                if (trackEntry.Loop || !trackEntry.IsComplete)
                {
                    isplaying = true;
                    break;
                }
        }

        return isplaying;
    }

    /// <summary>
    /// On a cache miss, scans the skeleton data's animation array; returns false while no skeleton
    /// exists.
    /// </summary>
    public bool HasAnimationClip(string anim_name)
    {
        var isexist = false;
        var loop = true;
        ParseAnimationName(ref anim_name, ref loop);
        if (skeletonAnimation != null && skeletonAnimation.Skeleton != null)
        {
            if (m_anim_names.ContainsKey(anim_name))
            {
                isexist = true;
            }
            else
            {
                var animas = skeletonAnimation.Skeleton.Data.Animations.Items;
                if (animas != null)
                    for (var i = 0; i < animas.Length; i++)
                    {
                        var anim = animas[i];
                        if (anim.Name.CompareTo(anim_name) == 0)
                        {
                            isexist = true;
                            m_anim_names[anim_name] = anim_name;
                            break;
                        }
                    }
            }
        }

        return isexist;
    }

    /// <summary>
    /// Unlike ChangeAttachment, this ignores slot names that aren't found.
    /// </summary>
    public void SetAttachment(string slot, Attachment attachment)
    {
        var myslot = MySkeleton.FindSlot(slot);
        if (myslot != null) myslot.Attachment = attachment;
    }


    /// <summary>
    /// One slot swap; State decides which ChangeAttachByTeam calls apply it.
    /// </summary>
    [Serializable]
    public class AttachPair
    {
        public int State;

        [SpineAttachment(false, true, false, "", "skeletonDataSource")]
        public string attachmentPath;

        [SpineSlot("", "skeletonDataSource", false)]
        public string targetSlot;
    }

    [Serializable]
    public class AttachPairList
    {
        public List<AttachPair> MyList;
    }

    /// <summary>
    /// The colour phase Update is in; a one-way fade uses only FadeIn.
    /// </summary>
    private enum FlashStepEnum
    {
        None = 0,
        FadeIn = 1,
        FadeOut = 2,
        Stay = 3
    }

    /// <summary>
    /// OneWay comes from SetColor and Flash from FlashColor.
    /// </summary>
    private enum ChangeColorTypeEnum
    {
        OneWay,
        Flash
    }

    /// <summary>
    /// Fades from the skeleton's current colour to color over fadetime (at least 0.01 s), holds it
    /// for staytime, then fades back to m_set_target_color over the same fadetime. With fadetime
    /// 0.2 and staytime 0.5 that is 0.2 s in, 0.5 s hold and 0.2 s back; if both are zero, nothing
    /// happens.
    /// </summary>
    public void FlashColor(Color color, float fadetime, float staytime)
    {
        if (staytime > 0 || fadetime > 0)
        {
            // The flash overwrites the one-way fade state, so a pending SetColor callback is
            // called here first.
            if (m_color_tick_time > 0 && m_callback_onfinish != null)
            {
                m_callback_onfinish();
                m_callback_onfinish = null;
            }

            m_cur_flashtype = ChangeColorTypeEnum.Flash;
            m_cur_flashstep = FlashStepEnum.FadeIn;
            m_color_tick_time = 0;
            m_color_total_time = fadetime > 0 ? fadetime : 0.01f;
            m_color_stay_time = staytime;
            m_cur_color = MySkeleton.GetColor();
            m_flash_target_color = color;
        }
    }

    public void SetColor(Color color, float fadein_time, EventDelegate.Callback onfinish)
    {
        // A fade time of zero with a callback is raised to 0.01 s, as in FlashColor, so it still
        // goes through Update and the callback fires once the colour is applied.
        if (fadein_time > 0 || onfinish != null)
        {
            m_cur_flashtype = ChangeColorTypeEnum.OneWay;
            m_cur_flashstep = FlashStepEnum.FadeIn;
            m_color_tick_time = 0;
            m_color_total_time = fadein_time > 0 ? fadein_time : 0.01f;
            m_cur_color = MySkeleton.GetColor();
            m_set_target_color = color;
            m_callback_onfinish = onfinish;
        }
        else
        {
            // With no callback pending, the colour is applied at once, and a total time of -1
            // stops any fade Update was running.
            if (m_callback_onfinish == null)
            {
                m_color_total_time = -1;
                m_set_target_color = color;
                MySkeleton.SetColor(color);
            }
            else
            {
                // While a callback fade is pending, a zero time with no callback does nothing.
                // Only a negative time cancels the fade: it applies the colour at once and drops
                // the callback without calling it.
                if (fadein_time < 0)
                {
                    m_cur_flashstep = FlashStepEnum.None;
                    m_color_total_time = 0;
                    m_color_tick_time = 0;
                    m_cur_color = color;
                    m_set_target_color = color;
                    MySkeleton.SetColor(color);
                    m_callback_onfinish = null;
                }
            }
        }
    }

    /// <summary>
    /// Adds the frame time to the tick. In a fade phase it moves linearly from m_cur_color towards
    /// the target by tick / total, capped at the end; with a total of 0.2 and a tick of 0.05, the
    /// colour is 25% of the way there.
    /// </summary>
    private void Update()
    {
        if (m_color_total_time > 0 || m_color_stay_time > 0)
        {
            m_color_tick_time += Time.deltaTime;
            // Once the hold is over, the fade-out starts from the flash colour towards
            // m_set_target_color.
            if (m_cur_flashstep == FlashStepEnum.Stay)
            {
                if (m_color_tick_time >= m_color_stay_time)
                {
                    m_cur_flashstep = FlashStepEnum.FadeOut;
                    m_color_tick_time = 0;
                    m_cur_color = m_flash_target_color;
                    m_flash_target_color = m_set_target_color;
                }
            }
            else
            {
                if (m_color_tick_time > m_color_total_time) m_color_tick_time = m_color_total_time;
                var frag = m_color_tick_time / m_color_total_time;
                var tc = m_set_target_color;
                // A flash's fade-in aims at the flash colour; a fade-out or a one-way fade aims at
                // m_set_target_color.
                if (m_cur_flashtype == ChangeColorTypeEnum.Flash && m_cur_flashstep == FlashStepEnum.FadeIn)
                    tc = m_flash_target_color;
                var sc = m_cur_color + (tc - m_cur_color) * frag;
                MySkeleton.SetColor(sc);
                if (m_color_tick_time >= m_color_total_time)
                {
                    if (m_cur_flashtype == ChangeColorTypeEnum.Flash && m_cur_flashstep == FlashStepEnum.FadeIn)
                    {
                        // A stay time of zero skips the hold and goes straight to fading out.
                        if (m_color_stay_time > 0)
                        {
                            m_cur_flashstep = FlashStepEnum.Stay;
                            m_color_tick_time = 0;
                        }
                        else
                        {
                            m_cur_flashstep = FlashStepEnum.FadeOut;
                            m_color_tick_time = 0;
                            m_cur_color = m_flash_target_color;
                            m_flash_target_color = m_set_target_color;
                        }
                    }
                    else
                    {
                        // The end of a one-way fade or of a flash's fade-out stops the colour
                        // logic and calls the callback once.
                        m_color_total_time = -1;
                        m_color_stay_time = -1;
                        if (m_callback_onfinish != null)
                        {
                            m_callback_onfinish();
                            m_callback_onfinish = null;
                        }
                    }
                }
            }
        }
    }
}
