/*
 * Holds app-wide settings and the server and store addresses built from them.
 */
using UnityEngine;

/// <summary>
/// 定数格納用
/// </summary>
public class Define : MonoBehaviour {

	public static bool DEBUG_MODE = false;

	public static string BUNDLE_VERSION = "1.0";

	public static string APP_ID = "chinanago";
	public static bool IS_JP_ONLY = false;

	public static string IOS_STORE_ID = "YOUR_IOS_STORE_ID";

	public static string MAIO_ID = "YOUR_MAIO_ID";
	public static string UNITYADS_ID = "YOUR_UNITYADS_ID";
	public static string IMOBILE_DIALOG_PERTNER_ID = "YOUR_IMOBILE_PARTNER_ID";
	public static string IMOBILE_DIALOG_MEDIA_ID = "YOUR_IMOBILE_MEDIA_ID";
	public static string IMOBILE_DIALOG_SPOT_ID = "";

	
	public static string OS_NAME = "android";

	public static string SERVER_NOTICE_ROOT_URL = "http://notice.example/";

	/// <summary>
	/// Static initializers run top to bottom, so this uses APP_ID, OS_NAME and BUNDLE_VERSION
	/// declared above; declared below, they would still be null here and add nothing. It begins
	/// with ?, so callers append further parameters with &amp;.
	/// </summary>
	public static string DEFAULT_SERVAER_PARAM = "?appid=" + APP_ID + "&osname=" + OS_NAME + "&version=" + BUNDLE_VERSION;

	public static string SERVER_NOTICE_URL = SERVER_NOTICE_ROOT_URL + DEFAULT_SERVAER_PARAM;

	public static string SERVER_ADTYPE_URL = SERVER_NOTICE_ROOT_URL + "adType_index" + DEFAULT_SERVAER_PARAM;

	/// <summary>
	/// E.g. the root plus dataTransfer_get plus
	/// ?appid=chinanago&amp;osname=android&amp;version=1.0.
	/// </summary>
	public static string DATA_TRANSFER_GET_URL = SERVER_NOTICE_ROOT_URL + "dataTransfer_get" + DEFAULT_SERVAER_PARAM;
	public static string DATA_TRANSFER_ADD_URL = SERVER_NOTICE_ROOT_URL + "dataTransfer_add" + DEFAULT_SERVAER_PARAM;

	public static string OTHER_APPS_URL = SERVER_NOTICE_ROOT_URL + "redirect_otherapps" + DEFAULT_SERVAER_PARAM;

	public static string IOS_STORE_URL = "https://itunes.apple.com/app/id" + IOS_STORE_ID;

	public static string AN_STORE_URL = "https://play.google.com/store/apps/details?id=jp.co.garverel." + APP_ID;

	/// <summary>
	/// Two labelled store lines joined by a newline.
	/// </summary>
	public static string SHARE_URL_TEXT = "[iPhone] " + IOS_STORE_URL + "\n[Android] " + AN_STORE_URL;
}
