/*
 * Keeps one background-music player alive across scene loads, picking a random clip from the array
 * for the requested category and fading its volume up to the user's AudioVolume or down to
 * silence. PlayBGM and StopBGM only set state, and Update carries out the fade frame by frame.
 * UserOption's EnableMusic setter calls back into PlayBGM and StopBGM through Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Control;
using PriroNex.Define;

public class BGMusic : MonoBehaviour
{
    public static BGMusic Instance;

    public enum BGMType
    {
        Login,
        Show,
        Home,
        Battle,
        BattleBoss,
        Map
    }

    public AudioClip[] AudioClipLogin;
    public AudioClip[] AudioClipShow;
    public AudioClip[] AudioClipHome;
    public AudioClip[] AudioClipBattle;
    public AudioClip[] AudioClipBattleBoss;
    public AudioClip[] AudioClipMap;

    int m_cur_audio_idx;
    BGMType m_cur_bgm_type;

    AudioSource m_audio_source;
    public Dictionary<BGMType, AudioClip[]> AudioClipBGMs;

    public enum FadeInOutEnum
    {
        None,
        FadeIn,
        FadeOut,
    }
    FadeInOutEnum m_fadeinout;

    void Awake()
    {
        // A second instance destroys its own object so that the first, already marked
        // DontDestroyOnLoad, keeps playing across scenes.
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        m_cur_audio_idx = -1;
        m_cur_bgm_type = BGMType.Login;

        // The clip arrays are captured once here, so assigning a new array to one of the fields
        // after Awake does not change what PlayBGM draws from.
        AudioClipBGMs = new Dictionary<BGMType, AudioClip[]>();
        AudioClipBGMs.Add(BGMType.Login, AudioClipLogin);
        AudioClipBGMs.Add(BGMType.Show, AudioClipShow);
        AudioClipBGMs.Add(BGMType.Home, AudioClipHome);
        AudioClipBGMs.Add(BGMType.Battle, AudioClipBattle);
        AudioClipBGMs.Add(BGMType.BattleBoss, AudioClipBattleBoss);
        AudioClipBGMs.Add(BGMType.Map, AudioClipMap);

        m_audio_source = GetComponent<AudioSource>();
    }
    void Start()
    {
        if (Instance == this)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void PlayBGM()
    {
        PlayBGM(m_cur_bgm_type, true);
    }

    public void PlayBGM(BGMType btype, bool loop)
    {
        // Stopping first also resets m_cur_audio_idx to -1, so the rdm check below passes for any
        // non-negative draw, and the stopped source makes !isPlaying true.
        StopBGM(false);
        if (AccountInfo.Option.EnableMusic)
        {

            if (loop != m_audio_source.loop)
            {
                m_audio_source.loop = loop;
            }
            if (m_cur_bgm_type != btype || !m_audio_source.isPlaying)
            {

                if (AudioClipBGMs[btype].Length > 0)
                {
                    int rdm = NGUITools.RandomRange(0, AudioClipBGMs[btype].Length - 1);
                    if (rdm != m_cur_audio_idx)
                    {
                        m_cur_audio_idx = rdm;
                        m_audio_source.clip = AudioClipBGMs[btype][rdm];
                        // Starts silent and relies on Update's FadeIn to raise the volume at 0.3
                        // per second: reaching a volume of 0.9 takes about 3 seconds.
                        m_audio_source.volume = 0;
                        m_audio_source.Play();
                        m_fadeinout = FadeInOutEnum.FadeIn;
                    }
                }
            }
        }
        // Recorded even when music is disabled, so the parameterless PlayBGM later plays this
        // category.
        m_cur_bgm_type = btype;
    }


    public void StopBGM(bool fadeout)
    {
        if (fadeout)
        {
            // Only sets the fade flag; Update lowers the volume and calls Stop once it reaches 0.
            m_fadeinout = FadeInOutEnum.FadeOut;
        }
        else
        {
            if (m_audio_source != null)
                m_audio_source.Stop();
        }
        m_cur_audio_idx = -1;
    }

    void Update()
    {
        if (m_audio_source != null)
        {
            if (m_fadeinout == FadeInOutEnum.FadeIn)
            {
                m_audio_source.volume += 0.3f * Time.deltaTime;
                if (m_audio_source.volume >= AccountInfo.Option.AudioVolume)
                {
                    m_audio_source.volume = AccountInfo.Option.AudioVolume;
                    m_fadeinout = FadeInOutEnum.None;
                }
            }
            else if (m_fadeinout == FadeInOutEnum.FadeOut)
            {
                m_audio_source.volume -= 0.3f * Time.deltaTime;
                if (m_audio_source.volume <= 0)
                {
                    m_audio_source.Stop();
                    m_fadeinout = FadeInOutEnum.None;
                }
            }
        }
    }
}
