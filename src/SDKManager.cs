/*
 * Forwards calls by method name to a native Android singleton for device identity, login, payment,
 * ads and leaderboards. The Java instance is fetched lazily and cached for later calls. Callbacks
 * are registered by passing a GameObject name and a method name to the native side. The device ID
 * is stored in PlayerPrefs, and GetUID falls back to it when the native side has no UID support.
 */
using System;
using UnityEngine;
using XPlugin.Data.Json;


/// <summary>
/// Static bridge to the native singleton returned by getInstance on com.cyvezo.SDKManager; every
/// call below goes through it.
/// </summary>
public class SDKManager {
	/// <summary>
	/// Set on the first GetJavaIns call and reused after that.
	/// </summary>
	static AndroidJavaObject jIns;

	// 全局唯一登陆
	static string _UID = null;

	/// <summary>
	/// Backed by the PlayerPrefs key "DeviceID" and saved on every assignment, so the value
	/// survives restarts; an empty string means no ID has been chosen yet.
	/// </summary>
	static string _deviceID {
		get {
			return PlayerPrefs.GetString ("DeviceID", string.Empty);
		}
		set {
			PlayerPrefs.SetString ("DeviceID", value);
			PlayerPrefs.Save ();
		}
	}

	static AndroidJavaObject GetJavaIns ()
	{
		if (jIns == null) {
			AndroidJavaClass cls = new AndroidJavaClass ("com.cyvezo.SDKManager");
			jIns = cls.CallStatic<AndroidJavaObject> ("getInstance");
		}
		return jIns;
	}

	public static string GetDeviceID ()
	{
		// Once an ID is stored it is returned directly, so the native lookup below runs only while
		// nothing is stored.
		if (!string.IsNullOrEmpty (_deviceID)) {
			return _deviceID;
		}

		// 全局唯一ID,用于设备缓存
		_deviceID = SystemInfo.deviceUniqueIdentifier;

		{
			// Overwrites the Unity ID stored just above with the native one after removing spaces;
			// an empty result or the zero GUID falls back to SystemInfo.deviceUniqueIdentifier.
			// Each assignment writes to PlayerPrefs.
			_deviceID = GetJavaIns ().Call<string> ("getDeviceID");
			_deviceID = _deviceID.Replace (" ", string.Empty);
			if (string.IsNullOrEmpty (_deviceID) || _deviceID.Equals ("00000000-0000-0000-0000-000000000000")) {
				_deviceID = SystemInfo.deviceUniqueIdentifier;
			}
		}

		return _deviceID;
	}

	public static string GetTDAppID ()
	{
		return GetJavaIns ().Call<string> ("getTDAppID");
	}

	public static int GetChannelID ()
	{
		return GetJavaIns ().Call<int> ("getChannelID");
	}

	public static string GetChannelName ()
	{
		return GetJavaIns ().Call<string> ("getChannelName");
	}

	////// 接入
	public static void SetUserCallback (MonoBehaviour gameObject, string method)
	{
		// Only the GameObject's name and the method name are sent to Java, not the object itself.
		GetJavaIns ().Call ("setUserCallback", gameObject.name, method);
	}

	public static void SetOrderCallback (MonoBehaviour gameObject, string method)
	{
		GetJavaIns ().Call ("setOrderCallback", gameObject.name, method);
	}

	public static void SetAdsCallback (MonoBehaviour gameObject, string method)
	{
		GetJavaIns ().Call ("setAdsCallback", gameObject.name, method);
	}

	///////
	// 功能
	public static bool IsSupport (string method)
	{
		return GetJavaIns ().Call<bool> ("isSupport", new object[] { method });
	}

	public static bool IsLogined ()
	{
		return GetJavaIns ().Call<bool> ("isLogined");
	}

	public static string GetValue (string key, string def)
	{
		return GetJavaIns ().Call<string> ("getValue", new object[] { key, def });
	}

	// 渠道接口
	public static void Login ()
	{
		GetJavaIns ().Call ("login");
	}

	public static void Logout ()
	{
		GetJavaIns ().Call ("logout");
	}

	public static void ReportInfo (string userInfo)
	{
		GetJavaIns ().Call ("reportInfo", userInfo);
	}

	public static void MoreGame ()
	{
		GetJavaIns ().Call ("moreGame");
	}

	public static void Feedback ()
	{
		GetJavaIns ().Call ("feedback");
	}

	public static void Quit ()
	{
		GetJavaIns ().Call ("quit");
	}

	public static void Home ()
	{
		GetJavaIns ().Call ("home");
	}

	public static void Order (JObject payInfo)
	{
		// The JSON is serialized to a string because only that text is passed to the native order
		// call.
		string str = payInfo.ToString ();
		GetJavaIns ().Call ("order", str);
	}

	public static string GetProductInfo (string info)
	{
		return GetJavaIns ().Call<string> ("getProductInfo", new object[]{ info });
	}

	// 用户系统接口
	public static string GetUID ()
	{
		// Starts from the device ID and is replaced by the native UID only when isSupport("UID")
		// is true; the result is also kept in _UID.
		_UID = GetDeviceID ();
		if (SDKManager.IsSupport ("UID")) {
			_UID = GetJavaIns ().Call<string> ("getUID");
		}

		return _UID;
	}

	public static string GetNickname ()
	{
		return GetJavaIns ().Call<string> ("getNickname");
	}

	///////
	// 广告相关接口
	public static void InitAds ()
	{
		GetJavaIns ().Call ("initAds");
	}

	public static bool IsVideoAdsReady ()
	{
		return GetJavaIns ().Call<bool> ("isVideoAdsReady");
	}

	public static void ShowVideoAds ()
	{
		GetJavaIns ().Call ("showVideoAds");
	}

	public static void ShowInterAds ()
	{
		GetJavaIns ().Call ("showInterAds");
	}

	public static void ShowBannerAds ()
	{
		GetJavaIns ().Call ("showBannerAds");
	}

	public static void HideBannerAds ()
	{
		GetJavaIns ().Call ("hideBannerAds");
	}

	/////
	// 排行榜接口
	public static void InitLeaderboard ()
	{
		GetJavaIns ().Call ("initLeaderboard");
	}

	public static void ShowLeaderboard (string id)
	{
		GetJavaIns ().Call ("showLeaderboard", new object[]{ id });
	}

	public static void ReportLeaderboard (string id, string score)
	{
		GetJavaIns ().Call ("reportLeaderboard", new object[]{ id, score });
	}
}
