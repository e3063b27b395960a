/*
 * Holds player state for the whole process as static members: login credentials cached in memory,
 * session, token and SDK identifiers, the current tribe and match ids, and the UserOption
 * settings, which are created on first use. Tribe, team and match objects are not stored here;
 * their getters look them up from TribeInfo, TeamInfo and MatchInfo on each read and return null
 * when the tribe cannot be found. Login code is expected to call CacheAccountInfo first and
 * SaveCachedNameAndPassword afterwards, which copies the cached values into UserOption according
 * to its remember flags.
 */
using UnityEngine;
using PriroNex.Model;
using PriroNex.Control;


/// <summary>
/// 玩家账户数据、登录信息、参赛信息
/// </summary>
public class AccountInfo
{
    public delegate void DgtAccountCreate();
    public static DgtAccountCreate OnAccountCreate;

    /// <summary>
    /// Raised by the EnableSound setter after the new value is written, including once while
    /// LoadPref runs inside the UserOption constructor.
    /// </summary>
    public delegate void DgtOnEnableSound(bool enabled);
    public static DgtOnEnableSound OnEnableSound;

    /// <summary>
    /// 玩家个人设置
    /// </summary>
    static UserOption m_option = null;
    /// <summary>
    /// Created on first access, so the first read of Option runs LoadPref, which reads and rewrites
    /// every setting in PlayerPrefs; m_option is assigned only after that constructor returns.
    /// </summary>
    public static UserOption Option
    {
        get
        {
            if (null == m_option)
            {
                m_option = new UserOption();
            }
            return m_option;
        }
    }


    /// <summary>
    /// 玩家ID
    /// </summary>
    public static int UserID = 0;

    /// <summary>
    /// 登录帐号
    /// </summary>
    public static string CacheName;

    /// <summary>
    /// 登陆密码
    /// </summary>
    public static string CachePassword;

    /// <summary>
    /// 账户会话编码
    /// </summary>
    public static string SessionID = string.Empty;

    /// <summary>
    /// 支付订单编号
    /// </summary>
    public static string OrderId = string.Empty;

    /// <summary>
    /// 云平台登陆签名
    /// </summary>
    public static string Token;
    public static string SDKName = string.Empty;
    public static string SDKUid = string.Empty;

    /// <summary>
    /// 上次进入的游戏类型
    /// </summary>
    public static string LastGameID = string.Empty;

    #region 玩家信息
    /// <summary>
    /// 俱乐部ID
    /// </summary>
    static int m_tribe_id = 0;
    /// <summary>
    /// The setter stores the id only when it differs from the current one; MyTribe, MyTeam and
    /// CurMatch all derive from this value on every read.
    /// </summary>
    public static int TribeInstID
    {
        get
        {
            return m_tribe_id;
        }
        set
        {
            if (m_tribe_id != value)
            {
                m_tribe_id = value;
                if (m_tribe_id > 0)
                {

                }
            }
        }
    }

    public static TribeInst MyTribe
    {
        get
        {
            return TribeInfo.Instance.GetInst(TribeInstID);
        }
    }

    /// <summary>
    /// 所属联盟
    /// </summary>
    public static TeamInst MyTeam
    {
        get
        {
            return MyTribe == null ? null : TeamInfo.Instance.GetInst(MyTribe.TeamInstID);
        }
    }
    #endregion

    #region 比赛相关
    /// <summary>
    /// 当前比赛
    /// </summary>
    public static int CurMatchInstID = 0;
    public static MatchInst CurMatch
    {
        get
        {
            // The match is looked up by the tribe's league id together with CurMatchInstID, so
            // even a valid match id yields null while the tribe cannot be resolved.
            return null == MyTribe ? null : MatchInfo.Instance.GetInst(MyTribe.LeagueInstID, CurMatchInstID);
        }
    }
    #endregion

    /// <summary>
    /// 缓存当前账户名称和密码
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pwd"></param>
    public static void CacheAccountInfo(string name, string pwd)
    {
        CacheName = name;
        CachePassword = pwd;
    }

    /// <summary>
    /// 保存Token、SDK信息和上次进入的游戏类型
    /// </summary>
    /// <param name="token"></param>
    /// <param name="sdk"></param>
    /// <param name="sdk_uid"></param>
    /// <param name="last_gameid"></param>
    public static void SaveTokenAndChannelID(string token, string sdk, string sdk_uid, string last_gameid)
    {
        Token = token;
        SDKName = sdk;
        SDKUid = sdk_uid;
        LastGameID = last_gameid;
    }

    /// <summary>
    /// 保存账户名；密码只留在内存中，不写入本地设置
    /// </summary>
    public static void SaveCachedNameAndPassword()
    {
        if (Option.RememberAccount)
        {
            Option.Username = CacheName;
        }
        else
        {
            Option.Username = string.Empty;
        }
        // Whichever branch runs, the Password setter deletes the stored key, so this flag only
        // decides whether the password is kept in memory on Option.
        if (Option.RememberPassword)
        {
            Option.Password = CachePassword;
        }
        else
        {
            Option.Password = string.Empty;
        }
    }

    static void BuildPref()
    {
    }

    /// <summary>
    /// The field initializers are only starting values: the constructor immediately runs LoadPref
    /// and overwrites each of them from PlayerPrefs.
    /// </summary>
    public class UserOption
    {
        bool m_show_played = false;
        bool m_access_internet = false;
        bool m_rem_account = true;
        bool m_rem_password = true;
        bool m_enable_music = true;
        bool m_enable_sound = true;
        bool m_enable_corner_menu = true;
        bool m_autobattle_hero = false;
        float m_audiovolume = 1;
        /// <summary>
        /// Stays false until LoadPref finishes, which keeps the EnableMusic setter from starting or
        /// stopping BGMusic while settings are first loaded.
        /// </summary>
        bool m_initialized = false;
        string m_language = "Chinese";
        string m_username = string.Empty;
        string m_password = string.Empty;
        public UserOption()
        {
            LoadPref();
        }

        public bool ShowPlayed
        {
            get
            {
                return m_show_played;
            }
            set
            {
                m_show_played = value;
                // Every setter here follows the same pattern: update the field, write the key,
                // then call PlayerPrefs.Save, so each single change is flushed at once.
                PlayerPrefs.SetInt("ShowPlayed", m_show_played ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool Internet
        {
            get { return m_access_internet; }
            set
            {
                m_access_internet = value;
                PlayerPrefs.SetInt("Internet", m_access_internet ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool RememberAccount
        {
            get { return m_rem_account; }
            set
            {
                m_rem_account = value;
                PlayerPrefs.SetInt("RememberAccount", m_rem_account ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool RememberPassword
        {
            get { return m_rem_password; }
            set
            {
                m_rem_password = value;
                PlayerPrefs.SetInt("RememberPassword", m_rem_password ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool EnableMusic
        {
            get
            {
                return m_enable_music;
            }
            set
            {
                m_enable_music = value;
                if (m_enable_music)
                {
                    // The parameterless PlayBGM replays the last requested music type, so turning
                    // music back on resumes the category that was active when it was turned off.
                    if (m_initialized && BGMusic.Instance != null)
                    {
                        BGMusic.Instance.PlayBGM();
                    }
                }
                else
                {
                    if (m_initialized && BGMusic.Instance != null)
                    {
                        BGMusic.Instance.StopBGM(false);
                    }
                }
                PlayerPrefs.SetInt("EnableMusic", m_enable_music ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool EnableSound
        {
            get
            {
                return m_enable_sound;
            }
            set
            {
                m_enable_sound = value;

                // Reads the current AudioVolume, so LoadPref must load the volume before this
                // setter runs; with a volume of 0.6, enabled gives 0.6 and disabled gives 0.
                NGUITools.soundVolume = m_enable_sound ? AudioVolume : 0f;

                if (!m_enable_sound)
                {
                    CommonLocal.StopSound();
                }

                PlayerPrefs.SetInt("EnableSound", m_enable_sound ? 1 : 0);
                PlayerPrefs.Save();

                if (OnEnableSound != null)
                {
                    OnEnableSound(m_enable_sound);
                }
            }
        }

        public bool EnableCornerMenu
        {
            get
            {
                return m_enable_corner_menu;
            }
            set
            {
                m_enable_corner_menu = value;
                PlayerPrefs.SetInt("EnableCornerMenu", m_enable_corner_menu ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool AutoBattleHero
        {
            get
            {
                return m_autobattle_hero;
            }
            set
            {
                m_autobattle_hero = value;
                PlayerPrefs.SetInt("AutoBattleHero", m_autobattle_hero ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public float AudioVolume
        {
            get
            {
                return m_audiovolume;
            }
            set
            {
                // Only stores the value; NGUITools.soundVolume picks it up the next time
                // EnableSound is assigned, and BGMusic uses it as the target of its next fade-in.
                m_audiovolume = value;
                PlayerPrefs.SetFloat("AudioVolumeValue", m_audiovolume);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// 当前语言
        /// </summary>
        public string Language
        {
            get
            {
                return m_language;
            }
            set
            {
                m_language = value;
				PlayerPrefs.SetString("Language", m_language);
				PlayerPrefs.Save();
            }
        }

        public string Username
        {
            get { return m_username; }
            set
            {
                m_username = value;
				PlayerPrefs.SetString("Username", m_username);
				PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// 密码只留在内存中：本地设置里不存密码，旧版本存下的也删掉
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set
            {
                m_password = value;
				// Assigning any value, the empty string included, removes the Password key from
				// PlayerPrefs; the value lives only in m_password.
				PlayerPrefs.DeleteKey("Password");
				PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// 本地资源版本
        /// </summary>
        public string DaytimeVersion
        {
            get
            {
                string cv = "0";
                cv += "." + PriroNex.Common.CommonManager.Instance.CurDateTime.Month.ToString();
                cv += "." + PriroNex.Common.CommonManager.Instance.CurDateTime.Day.ToString();
                cv += "." + PriroNex.Common.CommonManager.Instance.CurDateTime.Hour.ToString();
                return cv;
            }
        }

        public void LoadPref()
        {
            // The first assignment makes m_language hold "Chinese", so it serves as the fallback
            // when no Language key exists.
            Language = "Chinese";
            Language = PlayerPrefs.GetString("Language", m_language);
            // Flags are stored as ints where 0 means false; the default passed is what a fresh
            // install gets, and since each setter writes back, all keys exist after the first
            // load.
            ShowPlayed = PlayerPrefs.GetInt("ShowPlayed", 0) == 0 ? false : true;
            RememberAccount = PlayerPrefs.GetInt("RememberAccount", 1) == 0 ? false : true;
            RememberPassword = PlayerPrefs.GetInt("RememberPassword", 1) == 0 ? false : true;
            Internet = PlayerPrefs.GetInt("Internet", 1) == 0 ? false : true;
            Username = PlayerPrefs.GetString("Username");
            // Reads any password an older build stored, then the setter deletes that key, so such
            // a password survives only in memory for this session.
            Password = PlayerPrefs.GetString("Password");
            EnableMusic = PlayerPrefs.GetInt("EnableMusic", 1) == 0 ? false : true;
            AudioVolume = PlayerPrefs.GetFloat("AudioVolumeValue", 1);
            // Runs after AudioVolume so that NGUITools gets the loaded volume; it also calls
            // CommonLocal.StopSound and fires OnEnableSound during loading.
            EnableSound = PlayerPrefs.GetInt("EnableSound", 0) == 0 ? false : true;//运维人员要求初值都设为false;
            EnableCornerMenu = PlayerPrefs.GetInt("EnableCornerMenu", 1) == 0 ? false : true;
            AutoBattleHero = PlayerPrefs.GetInt("AutoBattleHero", 0) == 0 ? false : true;

            m_initialized = true;
        }
    }
}
