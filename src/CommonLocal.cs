/*
 * Keeps one persistent MonoBehaviour that sets up the app at startup and offers shared services
 * and static helpers. Awake claims the static Instance and keeps it across scenes. It also fixes
 * the frame rate and portrait orientation, picks the localization language from the version
 * resource, and reads server URLs from the LoginAddress resource. Static delegates carry pay,
 * game-state, map and scene-load events; the instance listens to the pay ones to track
 * IsStorePaying, and to sceneLoaded to clear the pending scene name. The rest covers pooled sound
 * playback, leveled logging, version and bundle file names, localized number and time text, simple
 * 2D geometry tests, and loading serialized data tables from StreamingAssets bundles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class CommonLocal : MonoBehaviour {
	
	#region Delegate
	public delegate void DgtOnPayOrderStart(string product_code);
	/// <summary>
	/// Awake adds OnThePayOrderStart here, so raising this marks a store payment as in progress
	/// through IsStorePaying.
	/// </summary>
	public static DgtOnPayOrderStart OnPayOrderStart;
	
	public delegate void DgtOnPayOrderResult(bool success, string msg);
	/// <summary>
	/// Awake adds OnThePayOrderResult here, so raising it clears IsStorePaying whether the payment
	/// succeeded or failed.
	/// </summary>
	public static DgtOnPayOrderResult OnPayOrderResult;
	
	public delegate void DgtOnGameStateChanged();
	public static DgtOnGameStateChanged OnGameStateChanged;

	public delegate void DgtOnMapTypeChanged(MapType cur_type);
	public static DgtOnMapTypeChanged OnMapTypeChanged;

	public delegate void DgtOnStartLoadScene(string sname);
	/// <summary>
	/// WaitToLoadLoading raises this with the pending scene name before it requests the Loading
	/// scene; it stays null when nothing subscribed, hence the null check there.
	/// </summary>
	public static DgtOnStartLoadScene OnStartLoadScene;
	#endregion
	
	/// <summary>
	/// Holds the last source PlaySound started with loop set, so StopSound can stop it; a newer
	/// loop replaces it.
	/// </summary>
	static private AudioSource m_audiosource_loop = null;
	
	#region Member Variable
	/// <summary>
	/// Set by the first Awake; any later copy destroys itself, so this keeps pointing at the first
	/// surviving object.
	/// </summary>
	public static CommonLocal Instance;
	public float StandardHeight = 300f;
	/// <summary>
	/// DebugLog prints a message only when its level compares less than or equal to this value.
	/// </summary>
	public static LogLevel CurLogLevel = LogLevel.Log;
	/// <summary>
	/// Filled from the IAP key of the LoginAddress resource in Awake; stays empty when the resource
	/// or the key is missing.
	/// </summary>
	public string IAPurl = string.Empty;
	public string LoginURL = string.Empty;
	public string GameURL = string.Empty;
	
	public AudioSource MyAudioSource;
	public AudioClip AudioUnMath;
	public AudioClip AudioTalkMatchResult;
	public AudioClip AudioMatchIn;

	public Shader MultiColorShader;
	
	public GameObject PrefabAudioSource;
	public GameObject PrefabMiPushSDK;
	
	static public string VersionFileName = "version";
	/// <summary>
	/// Parsed from the first line of the version resource; -1 until then, and a failed parse leaves
	/// 0 because TryParse writes 0 on failure.
	/// </summary>
	static private int m_cur_version = -1;

	static private string m_bundle_id = string.Empty;
	static private string m_channelid = string.Empty;
	static private string m_deviceidentifier = string.Empty;

	/// <summary>
	/// Pool of AudioSource components that PlaySound adds to this object; the code here only adds
	/// entries and reuses idle ones.
	/// </summary>
	private List<AudioSource> m_audio_source_list = new List<AudioSource>();
	
	[HideInInspector]
	public Transform MainCameraTransform;
	[HideInInspector]
	public float CurAspect = -1f;
	
	private GameObject m_ui_layer = null;
	
	public UIAtlas UIAtlasCommon;		                        //公共的
	public UIAtlas UIAtlasHome;                                 //首页
	public UIAtlas UIAtlasHome2;                                //首页2
	public UIAtlas UIAtlasProduct;                              //商品库
	public UIAtlas UIAtlasEquip;		                        //装备
	
	public UIFont UIFontNumberGreen;
	
	[TooltipAttribute("音效随距离的衰减系数")]
	public float SoundDropRateByDist = 1;
	
	
	/// <summary>
	/// Counter behind GetNewGameObjID; Awake resets it to 0, so the first ID handed out is 1.
	/// </summary>
	private int m_game_obj_id = 0;
	
	#endregion
	
	#region Common Interface
	/// <summary>
	/// Set only when Awake keeps this object, so only the kept instance unsubscribes and cancels
	/// invokes in OnDestroy.
	/// </summary>
	private bool m_initialed = false;
	public double LastUpdateRankTimeOA = 0;

	public GameObject UILayer{
		get{
			if(m_ui_layer == null){
			}
			return m_ui_layer;
		}
		set{
			m_ui_layer = value;
		}
	}
	
	/// <summary>
	/// Runs for every created copy, but only the first one does the setup below; a later copy is
	/// destroyed right away and returns.
	/// </summary>
	void Awake () {
		if(Instance != null)
		{
			DebugLog(LogLevel.Log, "CommonLocal.Instance Alreay Exist!");
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
				
		m_initialed = true;
		
		// Cached once here; DeviceUniqueIdentifier refills it if it is read while empty.
		m_deviceidentifier = SystemInfo.deviceUniqueIdentifier;
		
		Application.targetFrameRate = 45;
	
		Application.backgroundLoadingPriority = ThreadPriority.Low;
			
		int define_width = 640;
		int origin_width = Screen.currentResolution.width;
		int origin_height = Screen.currentResolution.height;
		int define_height = Mathf.CeilToInt(origin_width*((float)define_width/origin_height));
		
		// Starts with no payment in progress; the pay handlers below toggle it.
		IsStorePaying = false;
		
		Screen.orientation = ScreenOrientation.Portrait;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = false;
		
		
		Screen.sleepTimeout = 300;
	
		// Removed again in OnDestroy; OnSceneLoaded clears the pending scene name so LoadLogin and
		// LoadMain can start another load.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
		
		OnPayOrderStart += OnThePayOrderStart;
		OnPayOrderResult += OnThePayOrderResult;
		
		// Defaults to the system language; a fourth line in the version resource overrides it.
		string sys_language = Application.systemLanguage.ToString();
		TextAsset ver_txt = Resources.Load(VersionFileName) as TextAsset;
		if(ver_txt != null){
			bool versionLoaded = false;
			string end_line = "\r\n";
			// Lines are split on CRLF only, so a file with plain newlines reads as one line and
			// none of its values are used; nothing is read unless there are at least three lines.
			string[] lines = ver_txt.text.Split(new string[]{end_line}, StringSplitOptions.None);
			if(lines.Length > 2){
				string val = lines[0];
				int.TryParse(val, out m_cur_version);
				string version = lines[1].Trim();
				string url = lines[2];
				if(lines.Length > 3){
					sys_language = lines[3];
				}
			}
		}
		// Example: English becomes Traditional while Chinese stays Chinese; WaitToLoadFile uses
		// the same test to pick file names.
		if(!sys_language.Equals("Chinese")){
			sys_language = "Traditional";
		}
		Localization.language = sys_language;
		DebugLog(LogLevel.Log, "Localization.language = " + Localization.language);
		
		// Each CRLF line of the form key=value sets one URL. Keys are matched exactly after
		// trimming, lines without '=' and unknown keys are ignored, and a later duplicate
		// overwrites an earlier one. Only the text between the first and second '=' is kept, so
		// 'LoginURL = host/login' yields 'host/login'.
		TextAsset config_txt = Resources.Load("LoginAddress") as TextAsset;
		if(config_txt != null){
			string platform = "NOSDK";
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				platform = "IOS";
			
			string[] lines = config_txt.text.Split(new string[]{"\r\n"}, StringSplitOptions.None);
			for(int ii = 0; ii < lines.Length; ++ii){
				string[] channelList = lines[ii].Split(new char[]{'='});	
				if(channelList.Length > 1){
					string chanelType = channelList[0].Trim();
					if(chanelType.CompareTo("IAP") == 0){
						IAPurl = channelList[1].Trim();
					}else if(chanelType.CompareTo("LoginURL") == 0){
						LoginURL = channelList[1].Trim();
					}else if(chanelType.CompareTo("GameURL") == 0){
						GameURL = channelList[1].Trim();
					}
				}
			}
		}
		
		m_game_obj_id = 0;
	}
	
	/// <summary>
	/// Pre-increments, so each read returns the next number: 1, 2, 3 after Awake.
	/// </summary>
	public int GetNewGameObjID{
		get{
			return ++m_game_obj_id;
		}
	}
	
	
	/// <summary>
	/// Guarded by m_initialed so a destroyed duplicate from Awake skips the cleanup.
	/// </summary>
	void OnDestroy()
	{
		if (m_initialed)
		{
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
			OnPayOrderStart -= OnThePayOrderStart;
			OnPayOrderResult -= OnThePayOrderResult;
			CancelInvoke();
		}
	}
	
	private void OnThePayOrderStart(string product_code){
		IsStorePaying = true;
	}
	
	private void OnThePayOrderResult(bool success, string msg){
		IsStorePaying = false;
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
		}
	}
	#endregion Common Interface
	
	
	#region Common Variable
	/// <summary>
	/// Awake sets it to false, the pay-start handler sets it to true, and the pay-result handler
	/// sets it back to false.
	/// </summary>
	public bool IsStorePaying{
		get; set;
	}
	
	/// <summary>
	/// Reads SystemInfo again when the cache is empty, so it works even before Awake has run.
	/// </summary>
	public static string DeviceUniqueIdentifier{
		get
		{
			if(string.IsNullOrEmpty(m_deviceidentifier)){
				m_deviceidentifier = SystemInfo.deviceUniqueIdentifier;
			}
			return m_deviceidentifier;
		}
	}
	
	public static bool IsMobileDevice
	{
		get{
			return (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android);
		}
	}
	#endregion Common Variable
	
	#region Common Functions
	
	/// <summary>
	/// Types 0, 1 and 2 select the three inspector clips; any other type assigns no clip, so the
	/// source's clip is cleared. If the requested clip is already set, nothing happens, so repeated
	/// calls don't restart the music.
	/// </summary>
	public void PlayBgMusic(int type)
	{
		AudioClip _clip = null;
		switch (type)
		{
		case 0:
			_clip = AudioUnMath;
			break;
		case 1:
			_clip = AudioTalkMatchResult;
			break;
		case 2:
			_clip = AudioMatchIn;
			break;
		}
		
		if (null != MyAudioSource && MyAudioSource.clip != _clip)
		{
			MyAudioSource.clip = _clip;
			MyAudioSource.loop = true;
			MyAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Affects only the last looping sound started through PlaySound; the stopped source turns idle
	/// and the pool can reuse it.
	/// </summary>
	public static void StopSound()
	{
		if (m_audiosource_loop != null)
		{
			m_audiosource_loop.Stop();
			m_audiosource_loop = null;
		}
	}

	/// <summary>
	/// Returns null when sound is disabled in the account options or the clip is null; otherwise it
	/// takes the first idle pooled source or adds a new one.
	/// </summary>
	public AudioSource PlaySound(AudioClip audio, bool loop, float volume)
	{
		AudioSource _audiosource = null;
		if (AccountInfo.Option.EnableSound && audio != null)
		{
			for (int i = 0; i < m_audio_source_list.Count; i++) 
			{
				// Any idle pooled source is reused. Volume is set below on every play, so a reused
				// source takes the requested volume too.
				if(m_audio_source_list[i] != null && !m_audio_source_list[i].isPlaying){
					_audiosource = m_audio_source_list[i];
					break;
				}
			}
			
			// A new source is added only when every pooled one is busy, so the pool grows to the
			// peak number of overlapping sounds.
			if(_audiosource == null && gameObject != null){
				_audiosource = gameObject.AddComponent<AudioSource>();
				_audiosource.priority = 50;
				_audiosource.pitch = 1;
				this.m_audio_source_list.Add(_audiosource);
			}
			
			if(_audiosource != null){
				// A non-positive volume means full option volume: 0.5 with option volume 0.8 gives
				// 0.4, while -1 gives 0.8.
				if(volume > 0){
					_audiosource.volume = volume * AccountInfo.Option.AudioVolume;
				}else{
					_audiosource.volume = AccountInfo.Option.AudioVolume;
				}
				if(loop){
					m_audiosource_loop = _audiosource;
				}
				_audiosource.clip = audio;
				_audiosource.loop = loop;
				_audiosource.Play();
			}
		}
		return _audiosource;
	}

	/// <summary>
	/// -1 makes the main overload use the plain option volume.
	/// </summary>
	public AudioSource PlaySound(AudioClip audio, bool loop){
		return PlaySound(audio, loop, -1);
	}

	/// <summary>
	/// Fades only with horizontal distance from the main camera; y and z are ignored.
	/// MainCameraTransform must be set whenever SoundDropRateByDist is positive.
	/// </summary>
	public AudioSource PlaySound(AudioClip audio, bool loop, Vector3 pos){
		if(SoundDropRateByDist > 0){
			Vector3 cur_pos = MainCameraTransform.localPosition;
			float distance = Mathf.Abs(cur_pos.x - pos.x);
			// Example: rate 1 and distance 2500 give 1 - 2500/10000 = 0.75; at 10000 or more
			// nothing plays and null is returned. Rate 2 halves the audible range to 5000.
			float volume = 1.0f - distance / (10000 / SoundDropRateByDist);
			if(volume > 0){
				return PlaySound(audio, loop, volume);
			}
			return null;
		}else{
			return PlaySound(audio, loop);
		}
	}

	/// <summary>
	/// Width over height below 1.58 counts as a pad: 1024x768 gives 1.33 (pad), 1920x1080 gives
	/// 1.78 (not a pad).
	/// </summary>
	public static bool IsPad{
		get{
			float aspect = (float)Screen.width/(float)Screen.height;
			return aspect < 1.58f;
		}
	}
	
	/// <summary>
	/// 920 on pads that are not Android, 768 otherwise; ScreenScaleRate divides by 768, giving
	/// about 1.198 or 1.
	/// </summary>
	public static int ScreenHeight{
		get{
			if(IsPad && Application.platform != RuntimePlatform.Android){
				return 920;
			}else{
				return 768;
			}
		}
	}

	public static float ScreenScaleRate{
		get{
			return CommonLocal.ScreenHeight/768f;
		}
	}

	/// <summary>
	/// Prefixes a local timestamp with milliseconds; errors are also passed to DCAgent.reportError,
	/// with the text as both arguments.
	/// </summary>
	public static void DebugLog(LogLevel level, string text)
	{
		if(level <= CommonLocal.CurLogLevel){
			StringBuilder str_build = new StringBuilder();
			str_build.Append("[");
			str_build.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
			str_build.Append("] : ");
			str_build.Append(text);
			text = str_build.ToString();
			
			if(level == LogLevel.Warning){
				Debug.LogWarning(text);
			}else if(level == LogLevel.Error){
				Debug.LogError(text);
				DCAgent.reportError(text, text);
			}else{
				Debug.Log(text);
			}
		}
	}
	
	static public string VersionFileFullName{
		get{ return VersionFileName + ".txt"; }
	}
	/// <summary>
	/// Turns a negative value into 0 and stores it, so version-based file names never carry a
	/// negative number.
	/// </summary>
	static public int CurrentVersion
	{
		get
		{ 
			if(m_cur_version < 0){
				m_cur_version = 0;
			}
			return m_cur_version; 
		}
	}
	
	/// <summary>
	/// The getter fills in a fixed value on iPhone builds only; on other platforms it stays empty
	/// until set. The setter ignores null or empty values, so a set ID can't be cleared.
	/// </summary>
	static public string BundleID
	{
		get{ 
			if(string.IsNullOrEmpty(m_bundle_id)){
				if(Application.platform == RuntimePlatform.IPhonePlayer){
					m_bundle_id = "com.example.gametest";
				}
			}
			return m_bundle_id; 
		}
		set{
			if(!string.IsNullOrEmpty(value)){
				m_bundle_id = value;
			}
		}
	}
	
	static public string ChannelID
	{
		get{ return m_channelid; }
		set{ m_channelid = value; }
	}
	
	/// <summary>
	/// Example: a ChannelID that is null, empty or "0" means not a channel build, while "12" means
	/// it is.
	/// </summary>
	public static bool IsChannelVersion(){
		string str_channelname = ChannelID;
		if(!string.IsNullOrEmpty(str_channelname) && str_channelname.CompareTo("0") != 0){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Example: version 3 gives BundleBinDB3.unity3d, or BundleBinDBIOS3.unity3d on iPhone.
	/// </summary>
	static public string BinDBFileName
	{
		get{ 
			string filename = "BundleBinDB" + CurrentVersion + ".unity3d";
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				filename = "BundleBinDBIOS" + CurrentVersion + ".unity3d";
			}
			return filename; 
		}
	}

	/// <summary>
	/// Adds one line: the localized name, then the value rounded up, with '+' only for positive
	/// values. Example: 2.1 gives name+3, -2.5 gives name-2, 0 gives name0.
	/// </summary>
	static public void AppendText(String att_name, float att_value, ref List<string> text_list){
		StringBuilder sb = new StringBuilder(Localization.Get(att_name));
		if(att_value > 0){
			sb.Append("+");
		}
		sb.Append(Mathf.CeilToInt(att_value).ToString());
		text_list.Add(sb.ToString());
	}
	
	public static void QuitApplication	()
	{
		Application.Quit();
	}
	#endregion Common Functions


	/// <summary>
	/// Renderer.material gives this renderer its own material instance, creating one the first time
	/// it is read.
	/// </summary>
	public static Material GetMaterial(Renderer render)
	{
		return render.material;
	}

	/// <summary>
	/// Greedy conversion that subtracts the largest table value that still fits, again and again.
	/// Example: 1994 becomes M (994 left), CM (94), XC (4), IV (0), so MCMXCIV. Zero or negative
	/// input returns an empty string.
	/// </summary>
	public static string GetRomanNumber(int nums)
	{
		string Roman = string.Empty;
		int[] Ints = new int[13];
		string[] Romans = new string[13];
	
		Ints[0] = 1000;	Ints[1] = 900;	Ints[2] = 500;	Ints[3] = 400;
		Ints[4] = 100;	Ints[5] = 90;	Ints[6] = 50;	Ints[7] = 40;
		Ints[8] = 10;	Ints[9] = 9;	Ints[10]= 5;	Ints[11]= 4;	Ints[12] = 1;
		Romans[0]  = "M"; Romans[1]  = "CM"; Romans[2]  = "D"; Romans[3]  = "CD"; Romans[4]  = "C";  Romans[5]  = "XC";  Romans[6]  = "L";
		Romans[7]  = "XL"; Romans[8]  = "X";  Romans[9]  = "IX"; Romans[10] = "V";  Romans[11] = "IV"; Romans[12] = "I";

		int Key = 0;
		// Key can't run past the table while nums is positive, because the last entry, 1, uses up
		// any remainder.
		while (nums > 0)
		{
			while (nums >= Ints[Key])
			{
				nums -= Ints[Key];
				Roman += Romans[Key];
			}
			Key++;
		}
		return Roman;
	}

	/// <summary>
	/// Above 10000 the number is shown in ten-thousands with one decimal plus a localized suffix:
	/// 123456 gives 12.3 and the suffix. Exactly 10000 prints as the plain number.
	/// </summary>
	public static string GetTenThousandString(int nums){
		if(nums > 10000){
			float _num = nums/10000f;
			return Math.Round(_num, 1) + Localization.Get("TenThousnd");
		}else{
			return nums.ToString();
		}
	}

	public static string GetCurrencyString(int nums){
		// The c0 format writes a currency amount with no decimals, using the given culture's
		// symbol and digit grouping.
		System.Globalization.CultureInfo formatMoney = new System.Globalization.CultureInfo("zh-CN");  //转换为RMB形式
		return nums.ToString("c0", formatMoney);
	}
	
	/// <summary>
	/// The pattern comes from localization, so each language sets its own date layout.
	/// </summary>
	public static string GetDateString(DateTime date){
		return date.ToString(Localization.Get("DateTimeString"));
	}

	public static string GetDateStringShort(DateTime date){
		return date.ToString(Localization.Get("DateTimeStringShort"));
	}
	
	public static string GetDateTimeStringShort(DateTime date){
		return date.ToString(Localization.Get("DateTimeStringShortTime"));
	}

	public static string GetSecondsString(float total_seconds){
		return total_seconds.ToString() + "" + Localization.Get("Second");
	}
	
	/// <summary>
	/// Rounds up first, so 59.1 seconds becomes 60 and reads as one minute.
	/// </summary>
	public static string GetTimeStringBySeconds(float total_seconds, bool is_short){
		return GetTimeStringBySeconds(Mathf.CeilToInt(total_seconds), is_short);
	}
	
	/// <summary>
	/// Shows at most the two largest units and drops the smaller one when it is zero. Example:
	/// 93784 s is 1 day 2 h 3 min 4 s and gives 1 Day 2 Hour; 3725 s gives 1 Hour 2 Minute; 0 gives
	/// 0 Second.
	/// </summary>
	public static string GetTimeStringBySeconds(int total_seconds, bool is_short){
		int total_Min = 60;
		int total_Hour = total_Min*60;
		int total_Day = total_Hour*24;
		int _day = total_seconds/(total_Day);
		int _hour = total_seconds/total_Hour%24;
		int _minute = total_seconds/total_Min%60;
		int _second = total_seconds%60;

		StringBuilder text_builder = new StringBuilder();
		if(_day > 0){
			text_builder.Append(_day);
			text_builder.Append(Localization.Get("Day"));
			if(_hour > 0){
				text_builder.Append(_hour);
				text_builder.Append(Localization.Get("Hour")); 
			}
		}else if(_hour > 0){
			text_builder.Append(_hour);
			text_builder.Append(Localization.Get("Hour"));
			if(_minute > 0){
				text_builder.Append(_minute);
				text_builder.Append(Localization.Get("Minute"));
			}
		}else if(_minute > 0){
			text_builder.Append(_minute);
			text_builder.Append(Localization.Get("Minute"));
			if(_second > 0){
				text_builder.Append(_second);
				text_builder.Append(Localization.Get("Second"));
			}
		}else{
			text_builder.Append(_second);
			text_builder.Append(Localization.Get("Second"));
		}
		
		return text_builder.ToString();
	}

	/// <summary>
	/// Builds the same two-unit text as GetTimeStringBySeconds but truncates instead of rounding
	/// up. Under one hour, with a nonzero seconds field, it then appends the first decimal digit of
	/// the fraction.
	/// </summary>
	public static string GetTimeStringByMilliseconds(float fseconds){
		int total_Min = 60;
		int total_Hour = total_Min*60;
		int total_Day = total_Hour*24;
		
		int total_seconds = (int)fseconds;
		int _day 			= total_seconds/(total_Day);
		int _hour 			= total_seconds/total_Hour%24;
		int _minute 	= total_seconds/total_Min%60;
		int _second 	= total_seconds%60;
		
		StringBuilder text_builder = new StringBuilder();
		if(_day > 0){
			text_builder.Append(_day);
			text_builder.Append(Localization.Get("Day"));
			if(_hour > 0){
				text_builder.Append(_hour);
				text_builder.Append(Localization.Get("Hour")); 
			}
		}else if(_hour > 0){
			text_builder.Append(_hour);
			text_builder.Append(Localization.Get("Hour"));
			if(_minute > 0){
				text_builder.Append(_minute);
				text_builder.Append(Localization.Get("Minute"));
			}
		}else if(_minute > 0){
			text_builder.Append(_minute);
			text_builder.Append(Localization.Get("Minute"));
			if(_second > 0){
				text_builder.Append(_second);
				text_builder.Append(Localization.Get("Second"));
			}
		}else{
			text_builder.Append(_second);
			text_builder.Append(Localization.Get("Second"));
		}

		// Example: 5.37 gives 5, the Second text, then 3; 0.4 has a seconds field of 0, so no
		// digit is appended.
		if(_second > 0 && _day == 0 && _hour == 0){
			float remainder_seconds = fseconds - total_seconds;
			if(remainder_seconds > 0){
				string secValue = remainder_seconds.ToString();
				secValue = secValue.Substring(2, 1);
				text_builder.Append(secValue);
			}
		}
		return text_builder.ToString();
	}

	/// <summary>
	/// Clock style with two-digit fields. Minutes and seconds always appear, and hours appear when
	/// nonzero or when days are shown. Example: 3725 gives 01:02:05, 90061 gives 01:01:01:01, 65
	/// gives 01:05.
	/// </summary>
	public static string GetTimeStringTypeOfClockBySeconds(int total_seconds, bool is_short){
		int total_Min = 60;
		int total_Hour = total_Min*60;
		int total_Day = total_Hour*24;
		int _day 			= total_seconds/(total_Day);
		int _hour 			= total_seconds/total_Hour%24;
		int _minute 	= total_seconds/total_Min%60;
		int _second 	= total_seconds%60;

		string _stmp = string.Empty;
		StringBuilder text_builder = new StringBuilder();
		if(_day > 0){
			_stmp = string.Format("{0:D2}", _day);
			text_builder.Append(_stmp);
			text_builder.Append(":");
		}
		if(_hour > 0){
			_stmp = string.Format("{0:D2}", _hour);
			text_builder.Append(_stmp);
			text_builder.Append(":");
		}else if(!string.IsNullOrEmpty(text_builder.ToString())){
			text_builder.Append("00:");
		}
		
		_stmp = string.Format("{0:D2}", _minute);
		text_builder.Append(_stmp);
		text_builder.Append(":");

		_stmp = string.Format("{0:D2}", _second);
		text_builder.Append(_stmp);

		return text_builder.ToString();
	}

	/// <summary>
	/// Works on the TimeSpan from CommonManager.CompareDateTime. More than 2 days shows the day
	/// count, exactly 2 and exactly 1 use fixed words, then whole hours, then minutes over 5, and
	/// anything else is the just-now text. Example: 3 h 20 min gives 3 and HourAgo; 4 min gives
	/// JustBefore.
	/// </summary>
	public static string GetTimeStringFromNow(DateTime from_time){
		StringBuilder str_build = new StringBuilder();
		TimeSpan comp_time = PriroNex.Common.CommonManager.Instance.CompareDateTime(from_time);
		if(comp_time.Days > 2){
			str_build.Append(comp_time.Days);
			str_build.Append(Localization.Get("DaysAgo"));
		}else if(comp_time.Days > 1){
			str_build.Append(Localization.Get("BeforeYestoday"));
		}else if(comp_time.Days > 0){
			str_build.Append(Localization.Get("Yestoday"));
		}else if(comp_time.Hours > 0){
			str_build.Append(comp_time.Hours);
			str_build.Append(Localization.Get("HourAgo"));
		}else if(comp_time.Minutes > 5){
			str_build.Append(comp_time.Minutes);
			str_build.Append(Localization.Get("MinuteAgo"));
		}else{
			str_build.Append(Localization.Get("JustBefore"));
		}		
		return str_build.ToString();
	}
	
	/// <summary>
	/// With coloring, cur gets red tags once it reaches max and green below it. Example: (5, 5)
	/// gives [ff6060]5[-]/5.
	/// </summary>
	public static string GetMaxString(int cur, int max, bool colored)
	{
		string str_cur = cur.ToString();
		if(colored){
			string color = str_cur;
			if(cur >= max){
				color = "[ff6060]";
			}else{
				color = "[60ff60]";
			}
			str_cur = color + str_cur + "[-]";
		}
		return str_cur + "/" + max.ToString();
	}
	
	/// <summary>
	/// Only a shortfall is colored red; enough or more stays plain. The output is currents/needs,
	/// the reverse of the argument order.
	/// </summary>
	public static string GetNeedNumStringLine(int needs, int currents)
	{
		string str = currents.ToString();
		if(currents < needs){
			str = "[ff6060]" + str + "[-]";
		}
		return str + "/" + needs.ToString();
	}

	public static string GetRemainNumStringLine(int remain, int max)
	{
		string str = remain.ToString();
		if(remain <= 0){
			str = "[ff6060]" + str + "[-]";
		}else{
			str = "[60ff60]" + str + "[-]";
		}
		return str + "/" + max.ToString();
	}

	/// <summary>
	/// Signed angle in degrees in the XY plane: z is dropped, and the sign of the cross product's z
	/// sets the direction. Example: (1,0) to (0,1) gives 90, (1,0) to (0,-1) gives -90, and
	/// opposite vectors give -180.
	/// </summary>
	public static float GetAngle(Vector3 from, Vector3 to)
	{
		from = new Vector3(from.x, from.y, 0);
		to = new Vector3(to.x, to.y, 0);
		float result = 0;
		if (Vector3.Cross(from, to).z > 0)
		{
			result= Vector2.Angle(from, to);
		}
		else
		{
			result= -Vector2.Angle(from, to);
		}

		return result;
	}

	/// <summary>
	/// Returns null without instantiating when parent is null. The copy gets unit scale and the
	/// prefab's own local position under the new parent.
	/// </summary>
	public static GameObject CreateObject(GameObject prefab, GameObject parent){
		if(parent != null){
			GameObject new_obj = GameObject.Instantiate(prefab) as GameObject;
			if(new_obj == null){
				DebugLog(LogLevel.Warning, "Can't CreateObject : " + prefab.name);
			}else{
				new_obj.transform.parent = parent.transform;
				new_obj.transform.localScale = Vector3.one;
				new_obj.transform.localPosition = prefab.transform.localPosition;
			}
			return new_obj;
		}
		return null;
	}
	
	/// <summary>
	/// Any exception, such as a null prefab or parent, is logged and turned into a null result;
	/// isLoc chooses parent-relative or world placement.
	/// </summary>
	public static GameObject CreateObjectAtPos(GameObject prefab,  GameObject parent, Vector3 pos, bool isLoc){
		try{
			GameObject new_obj = GameObject.Instantiate(prefab) as GameObject;
			new_obj.transform.parent = parent.transform; 
			new_obj.transform.localScale = Vector3.one;
			
			if (isLoc)
			{
				new_obj.transform.localPosition = pos;
			}
			else
			{
				new_obj.transform.position = pos;
			}
			return new_obj;
		} catch(Exception e) {
			Debug.LogException(e);
			return null;
		}
	}

	#region LoadCom
	
	/// <summary>
	/// Not empty while a login or main load is pending, which blocks new LoadLogin and LoadMain
	/// calls until OnSceneLoaded sees that scene arrive.
	/// </summary>
	private string m_loading_scene_name = string.Empty;
	public bool ShowLoadingProcess{
		get; set;
	}
	
	/// <summary>
	/// Ignored while another load is pending, though ShowLoadingProcess is still overwritten.
	/// </summary>
	public void LoadLogin()
	{
		ShowLoadingProcess = false;
		if (string.IsNullOrEmpty(m_loading_scene_name))
		{
			m_loading_scene_name = "login";
			StartLoading ();
		}
	}
	
	public void LoadMain(bool show_process)
	{
		ShowLoadingProcess = show_process;
		if (string.IsNullOrEmpty(m_loading_scene_name))
		{
			m_loading_scene_name = "main";
			StartLoading();
		}
	}

	/// <summary>
	/// Shows the loading popup if the UI manager exists, then starts an async load of the pending
	/// scene by name.
	/// </summary>
	private void StartLoading()
	{
		if (UIManger.Instance != null)
		{
			UIManger.Instance.ShowPopUILoading();
		}
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_loading_scene_name);
	}

	/// <summary>
	/// Announces the pending scene and waits until the end of the frame, then loads the Loading
	/// scene instead of the target. Since the names differ, OnSceneLoaded leaves
	/// m_loading_scene_name set.
	/// </summary>
	private IEnumerator WaitToLoadLoading()
	{
		if (OnStartLoadScene != null)
		{
			OnStartLoadScene(m_loading_scene_name);
		}
		
		//等待一帧加载界面已经显示，关闭界面引发渲染
		yield return new WaitForEndOfFrame();
		
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
	}
	
	public string LoadingSceneName
	{
		get { return m_loading_scene_name; }
	}
	
	//场景加载时回调，加载完后清理场景名字
	private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
	{
		// Clears the name only for the scene it was waiting for; other scenes leave the pending
		// name in place.
		DebugLog(LogLevel.Log, "OnSceneLoaded = " + scene.name);
		if (!string.IsNullOrEmpty(m_loading_scene_name) && m_loading_scene_name.CompareTo(scene.name) == 0)
		{
			m_loading_scene_name = string.Empty;
		}
	}
	
	/// <summary>
	/// Treats the segment as its bounding box grown by half the width on every side, then tests
	/// that box against body.
	/// </summary>
	public static bool TryCollideBody(Vector2 start, Vector2 end, Rect body, float collide_width)
	{
		float half_width = collide_width*0.5f;
		// Example: start (0,0), end (10,0) and width 2 build Rect(-1, -1, 12, 2).
		float x = start.x < end.x ? start.x : end.x;
		x = x - half_width;
		float y = start.y < end.y ? start.y : end.y;
		y = y - half_width;
		float width = Mathf.Abs(start.x - end.x) + collide_width;
		float height = Mathf.Abs(start.y - end.y) + collide_width;
		
		Rect rect = new Rect(x, y, width, height);
		return isRectOverlap(body, rect);
	}
	
	/// <summary>
	/// Edges that only touch count as an overlap because the tests use strict greater-than.
	/// Example: Rect(0,0,1,1) and Rect(1,0,1,1) share x=1 and overlap.
	/// </summary>
	public static bool isRectOverlap(Rect r1, Rect r2)
	{
		if ( r1.xMin > r2.xMax
			|| r1.yMin > r2.yMax
			|| r2.xMin > r1.xMax
			|| r2.yMin > r1.yMax )
			return false;
		else return true;
	}
	#endregion
	
	/// <summary>
	/// The coroutine runs on this object, so it stops if the object is destroyed.
	/// </summary>
	public void LoadFile<T>(string fname) {
		StartCoroutine(this.WaitToLoadFile<T>(fname));
	}
	
	/// <summary>
	/// Non-Chinese languages load the name with Traditional appended. Every asset in the bundle
	/// must be a TextAsset holding one ZeroFormatter-serialized T, and all of them go to
	/// DataCache&lt;T&gt;.Initial as one list.
	/// </summary>
	private IEnumerator WaitToLoadFile<T>(string fname) 
	{
		if(!Localization.language.Equals("Chinese")){
			fname += "Traditional";
		}
		string Url = Application.streamingAssetsPath + "/" + fname + ".unity3d";
		if(Application.platform != RuntimePlatform.Android){
			Url = "file://" + Url;
		}
		
		WWW www = new WWW(Url);
		DebugLog(LogLevel.Log, "LoadFile = " + Url);
		// Waits for the download to finish; on errors the cache is left untouched.
		yield return www;
		
		if (www.error != null) {
			DebugLog(LogLevel.Log, www.error + "...ERROR");
			yield break;
		}else if(www.bytes.Length > 0){
			AssetBundle loaded_ab = AssetBundle.LoadFromMemory(www.bytes);
			if(loaded_ab != null){
				UnityEngine.Object[] objs= loaded_ab.LoadAllAssets();
				if(objs != null){
					List<T> objlist = new List<T>();
					DebugLog(LogLevel.Log, typeof(T).Name + ", objlist.Count = " + objs.Length);
					for (int i = 0; i < objs.Length; i++) 
					{
						TextAsset textAsset = objs[i] as TextAsset;				
						T data = ZeroFormatter.ZeroFormatterSerializer.Deserialize<T>(textAsset.bytes);
						objlist.Add(data);
					}
					PriroNex.Common.DataCache<T>.Instance.Initial(objlist);
				}
				// Unload(false) frees the bundle but keeps the loaded assets, and the deserialized
				// data no longer depends on either.
				loaded_ab.Unload(false);
			}else{
				DebugLog(LogLevel.Log, typeof(T).Name + ", ab is NULL ");
			}
		}else{
			DebugLog(LogLevel.Log, typeof(T).Name + ", www.byte is NULL ");
		}
	}
}
