using UnityEngine;
using System;
using System.Linq;
using DG.Tweening;
using SocialConnector;

public class AppManager : MonoBehaviour {
	
	public enum STATE{
		NONE,	// 初期化前
		PLAYER_SELECT,	// プレイヤー選択
		START,	// アプリ起動時
		RESUME,	// 復帰時
		NORMAL,	// 通常時
		WAITING,
		CANT_UPDATE_WAITING,	// タイマー更新が必要ない広告などのWAIT
		PICTURE,
	}

  const string firstBootFlagSaveKey = "firstBootFlag";
	const string TUTO_WATER_FLAG_SAVE_KEY = "TUTO_WATER_FLAG_SAVE_KEY";
	const string TUTO_SHOP_FLAG_SAVE_KEY = "TUTO_SHOP_FLAG_SAVE_KEY";
	
	public STATE state{get; set;}
	
	static AppManager _instance;
	public static AppManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("AppManager").AddComponent<AppManager>();
			}
			return _instance;
		}
	}
	
	GrowManager growManager;
	WaterManager waterManager;
	AdManager adManager;
	public GameObject buttons;
	public GameObject texts;
	public GameObject nativeAd;
	public GameObject modalDialogPrefab;
	
	bool isWatchMode;
	
	void Awake () {
		if( _instance == null )
		{
    	_instance = this;
    }
    
    QualitySettings.vSyncCount = 0;
    Application.targetFrameRate = 60;

    growManager = FindObjectOfType<GrowManager>();
    waterManager = FindObjectOfType<WaterManager>();
    adManager = FindObjectOfType<AdManager>(); 
	}
	
	void Start()
	{
    if (SaveWrapper.GetInt(firstBootFlagSaveKey, 0) != 1) {
      StartPlayerSelect();
      LoginBonusManager.Instance.SetLoginBonusLastGetDateNow();
      WaterManager.Instance.SetInitWaterQuality();
      state = STATE.PLAYER_SELECT;
    }else {
      state = STATE.START;
    }
    FindObjectOfType<BgmManager> ().PlayCurrentBgm ();
  }
  
  void Update()
  {
   	switch(state)
  	{
  		case STATE.PLAYER_SELECT:
  		break;
  		
  		case STATE.START:
  			Notification.ResetAllLocalNotifications();
  			if (!waterManager.isAlive() || !FoodManager.Instance.isAlive()) {
  				_showDieDialog ();
  			} else {
  				if (state == STATE.START) {
  					ServerNotice.Instance.CheckServerNotice (result => {
  						LoginBonusManager.Instance.CheckLoginBonus(() => {});
  					});
  				}
  			}
  			growManager.updateDayText();
  			waterManager.updateWaterColor();
  			FoodManager.Instance.updateFoodText();
  			GoogleAnalytics.Send("/Boot/Day" + growManager.getDay());
      	state = STATE.NORMAL;
  		break;
  		
  		case STATE.RESUME:
  			growManager.updateDayText();
  			waterManager.updateWaterColor();
  			FoodManager.Instance.updateFoodText();
  			state = STATE.NORMAL;
  		break;
  		
  		case STATE.NORMAL:
  		break;
  		
  		case STATE.PICTURE:
      	state = STATE.WAITING;
  		_takePicture();
  		break;
  		
  		case STATE.WAITING:
  		break;
  		
  		case STATE.CANT_UPDATE_WAITING:
  		break;
  	}
  }
	
	void StartPlayerSelect()
	{
		PlayerManager.Instance.ShowPlayerSelectPanel(() => {
			SaveWrapper.SetInt (firstBootFlagSaveKey, 1);
      ShowNewDialog ();
		});
	}

	void ShowNewDialog ()
	{
		string defaultName = StringMasterManager.Instance.Get("DEFAULT_NAME");
		Dialog.ShowNormalDialog(StringMasterManager.Instance.Get("TUTO_INIT_TITLE", defaultName), StringMasterManager.Instance.Get("TUTO_INIT_BODY", defaultName), result => {
			Dialog.ShowNormalDialog(StringMasterManager.Instance.Get("TUTO_FEED_TITLE", defaultName), StringMasterManager.Instance.Get("TUTO_FEED_BODY", defaultName), nextresult => {});
		});
    state = STATE.NORMAL;
	}

	public void ShowWaterTuto() {
		if (!SaveWrapper.GetBool (TUTO_WATER_FLAG_SAVE_KEY) && WaterManager.Instance.GetWaterQuality () != 100) {
			Dialog.ShowNormalDialog (StringMasterManager.Instance.Get ("TUTO_CLEAN_TITLE"), StringMasterManager.Instance.Get ("TUTO_CLEAN_BODY"), null);
			SaveWrapper.SetBool (TUTO_WATER_FLAG_SAVE_KEY, true);
		}
	}

	public void ShowShopTuto() {
		if (!SaveWrapper.GetBool (TUTO_SHOP_FLAG_SAVE_KEY)) {
			Dialog.ShowNormalDialog (StringMasterManager.Instance.Get ("TUTO_SHOP_TITLE"), StringMasterManager.Instance.Get ("TUTO_SHOP_BODY"), null);
			SaveWrapper.SetBool (TUTO_SHOP_FLAG_SAVE_KEY, true);
		}
	}
  
  public bool ShowReviewDialog()
  {
  	string reviewFlagName = "reviewFlag";
  	if (SaveWrapper.GetInt(reviewFlagName, 0) != 0) {
  	 return false;
  	}
  	if (growManager.getDay() < 7) {
  		return false;
  	}
  	if (UnityEngine.Random.Range(0, 2) != 0) {
  		return false;
  	}
  	Dialog.ShowSelectDialog(StringMasterManager.Instance.Get("DIALOG_REVIEW_TITLE"), 
  		StringMasterManager.Instance.Get("DIALOG_REVIEW_BODY"),
  		StringMasterManager.Instance.Get("BUTTON_CHEER"), 
  		StringMasterManager.Instance.Get("BUTTON_DECLINE"), result => {
  	  	SaveWrapper.SetInt(reviewFlagName, 1);
  	    GoogleAnalytics.Send("/ReviewDialog/" + (result ? "yes" : "no"));
      if (result)
      {
        Application.OpenURL(Define.AN_STORE_URL);
      }
  	});
  	
  	return true;
  }
  
  /** リリースしたアプリが死んでしまった場合のリスク回避のために不要なプレイヤーデータを削除する当処理を残しておく */ 
  void _showDieDialog()
  {
  	GoogleAnalytics.Send("/Die/Day" + growManager.getDay());
  	PlayerManager.Instance.MinusPlayer();
  	string playerName = StringMasterManager.Instance.Get("DEFAULT_NAME");
  	Dialog.ShowNormalDialog(string.Empty, StringMasterManager.Instance.Get("DIALOG_DIE", playerName), result => {
  		// 本来 playerCount=0 は発生しない
  		if (PlayerManager.Instance.GetPlayerCount() < 1) {
  			PlayerManager.Instance.ShowPlayerSelectPanel(null);
  		}
  	});
  }
  
  void OnApplicationPause(bool pauseStatus) {
  	Debug.Log("OnApplicationPause:" + pauseStatus);
  	if (pauseStatus) {
			_registerLocalNotifications();
  	} else {
	   if (state != STATE.PLAYER_SELECT) {
	   	state = STATE.RESUME;
	   }
  	}
  }
  
  void _takePicture()
  {
  	buttons.SetActive(false);
  	ScreenShot.Instance.Take((imagePath) => {
    #if UNITY_ANDROID
  		nativeAd.SetActive(false);
    #endif
  		buttons.SetActive(true);
  		
  		string defaultName = StringMasterManager.Instance.Get("DEFAULT_NAME");
  		string text = StringMasterManager.Instance.Get("SHARE_GROW", defaultName);
      text += "\n" + Define.SHARE_URL_TEXT;
 	   	SocialConnector.SocialConnector.Share(text, string.Empty, imagePath);
  		state = STATE.NORMAL;  		
  	});
  }
  
	void _registerLocalNotifications()
	{
		string playerName = StringMasterManager.Instance.Get("DEFAULT_NAME");
		Notification.ResetAllLocalNotifications();
		
		int notificationId = 0;
		double hungrySeconds = FoodManager.Instance.getHungryNoticeSeconds(50);
		if (hungrySeconds > 0) {
			// ご飯の空腹度が50％になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_FEED_1", playerName);
			Notification.RegisterLocalNotification(notificationId++, hungrySeconds, text);
		}
		
		hungrySeconds = FoodManager.Instance.getHungryNoticeSeconds(25);
		if (hungrySeconds > 0) {
			// ご飯の空腹度が25％になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_FEED_2", playerName);
			Notification.RegisterLocalNotification(notificationId++, hungrySeconds, text);
		}
		
		hungrySeconds = FoodManager.Instance.getHungryNoticeSeconds(10);
		if (hungrySeconds > 0) {
			// ご飯の空腹度が10％になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_FEED_3", playerName);
			Notification.RegisterLocalNotification(notificationId++, hungrySeconds, text);
		}
		
		hungrySeconds = FoodManager.Instance.getHungryNoticeSeconds(5);
		if (hungrySeconds > 0) {
			// ご飯の空腹度が5％になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_FEED_4", playerName);
			Notification.RegisterLocalNotification(notificationId++, hungrySeconds, text);
		}
  	
		double waterSeconds = waterManager.getHalfWaterQualitySeconds();
		if (waterSeconds> 0) {
			// 水の清浄度が50％になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_WATER_1", playerName);
			Notification.RegisterLocalNotification(notificationId++, waterSeconds, text);
		}
		
		waterSeconds = waterManager.getNearDeathWaterQualitySeconds();
		if (waterSeconds > 0) {
			// 水の清浄度が危険な状態になる
			string text = StringMasterManager.Instance.Get("NOTIFICATION_WATER_2", playerName);
			Notification.RegisterLocalNotification(notificationId++, waterSeconds, text);
		}
		
		// 日本語の場合はZaimanの育成日数を通知する
		if( StringMasterManager.Instance.GetCurrentLangName() == "ja" ){
			int day = growManager.getDay();
			int[] nexts = new int[]{
				10, 30, 50, 100, 200, 300, 365
			};
			int nextDay = 0;
			foreach (var next in nexts) {
				if (day < next) {
					nextDay = next;
					break;
				}
			}
			if (nextDay == 0) {
				nextDay = (day/100 + 1) * 100;
			}
			double anniversarySeconds = (nextDay - day) * 24 * 60 * 60;
			if (anniversarySeconds < 604800 || Define.DEBUG_MODE) {
				// 残り育成日数が１週間以内になったら通知する
				string text = string.Empty;
				if (nextDay == 30) {
					text = StringMasterManager.Instance.Get("NOTIFICATION_ANNIVERSARY_MONTH", playerName);
				} else if (nextDay == 365) {
					text = StringMasterManager.Instance.Get("NOTIFICATION_ANNIVERSARY_YEAR", playerName);
				} else {
					text = StringMasterManager.Instance.Get("NOTIFICATION_ANNIVERSARY_DAY", playerName, nextDay + string.Empty);
				}
				Debug.Log(anniversarySeconds + ":" + text);
				Notification.RegisterLocalNotification(notificationId++, anniversarySeconds, text);
			}
		}
		
		// 放置した場合のリマインダー
		for (int i = 2; i <= 50; i++) {
			double reminderSeconds = 7 * 24 * 60 * 60 * i;
			string text = StringMasterManager.Instance.Get("NOTIFICATION_REMEMBER", playerName);
			Notification.RegisterLocalNotification(notificationId++, reminderSeconds, text);
		}
	}
	
	public void ToggleWatchMode()
	{
		SetWatchMode(!isWatchMode);
	}
	
	public void SetWatchMode(bool flag)
	{
		texts.gameObject.SetActive(!flag);
		buttons.gameObject.SetActive(!flag);
		nativeAd.gameObject.SetActive(!flag);
		isWatchMode = flag;
	}
	
	
	
  public void QuitApp()
  {	
  	_registerLocalNotifications();
			
    Application.Quit();
  }
}
