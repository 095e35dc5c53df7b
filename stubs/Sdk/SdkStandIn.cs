// Stand-in for the Android SDK behind SDKManager (channel, login, values, billing, ads) and its result codes.
// Billing answers unpaid and videos are never ready and fail, unless a test sets the public settings below.
using System.Collections.Generic;
using UnityEngine;

// The codes the SDK sends back in {"code":n,"msg":".."} to the order and ads callbacks.
public enum OrderResultCode
{
	None,
	NotSupport,
	OrderInitSuccess,
	OrderInitFailed,
	OrderSuccess,
	OrderFailed,
	CloseWaiting,
	ShowWaiting
}

public enum AdsResultCode
{
	None,
	NotSupport,
	AdsInitSuccess,
	AdsInitFailed,
	AdsVideoSuccess,
	AdsVideoFailed
}

namespace Sdk
{
	public static class SdkStandIn
	{
		// Test settings.
		public static OrderResultCode PayAnswer = OrderResultCode.OrderFailed;
		public static AdsResultCode VideoAnswer = AdsResultCode.AdsVideoFailed;
		public static Dictionary<string, object> Answers = new Dictionary<string, object>(); // method name -> answer
		public static Dictionary<string, string> Values = new Dictionary<string, string>(); // getValue key -> value
		public static HashSet<string> Supports = new HashSet<string>(); // isSupport names answered true
		public static List<string> Calls = new List<string>(); // each method called, in order

		// setter name -> { object name, method name }
		static Dictionary<string, string[]> callbacks = new Dictionary<string, string[]>();

		public static void Reset()
		{
			PayAnswer = OrderResultCode.OrderFailed;
			VideoAnswer = AdsResultCode.AdsVideoFailed;
			Answers.Clear();
			Values.Clear();
			Supports.Clear();
			Calls.Clear();
			callbacks.Clear();
		}

		public static object Call(string method, object[] args)
		{
			Calls.Add(method);
			object answer;
			if (Answers.TryGetValue(method, out answer)) {
				return answer;
			}
			switch (method) {
			case "setUserCallback":
			case "setOrderCallback":
			case "setAdsCallback":
				callbacks[method] = new string[] { (string)args[0], (string)args[1] };
				return null;
			case "order":
				// The SDK shows its waiting dialog, then reports the result.
				Send("setOrderCallback", (int)OrderResultCode.ShowWaiting);
				Send("setOrderCallback", (int)PayAnswer);
				return null;
			case "showVideoAds":
				Send("setAdsCallback", (int)VideoAnswer);
				return null;
			case "quit":
				Application.Quit();
				return null;
			case "getValue":
				string value;
				return Values.TryGetValue((string)args[0], out value) ? value : args[1];
			case "isSupport":
				return Supports.Contains((string)args[0]);
			case "isLogined":
			case "isVideoAdsReady":
				return false;
			case "getChannelID":
				return 0;
			}
			// IDs, names and product info are empty; the other calls (login, initAds, banners...) do nothing.
			return string.Empty;
		}

		static void Send(string setter, int code)
		{
			string[] cb;
			if (!callbacks.TryGetValue(setter, out cb)) {
				return;
			}
			GameObject go = GameObject.Find(cb[0]);
			if (go != null) {
				go.SendMessage(cb[1], "{\"code\":" + code + ",\"msg\":\"\"}");
			}
		}
	}
}
