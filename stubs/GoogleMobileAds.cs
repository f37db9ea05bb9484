// Stand-in for the Google Mobile Ads (AdMob) plugin: the request type that
// src/GoogleMobileAds/iOS/Utils.cs reads, the native iOS calls it makes (kept in memory) and the
// ad component on the scene object "adMob". No ad is fetched; a shown ad is printed and counted.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender { Unknown, Male, Female }

	public class AdRequest
	{
		public List<string> Keywords = new List<string>();
		public List<string> TestDevices = new List<string>();
		public DateTime? Birthday;
		public Gender? Gender;
		public bool? TagForChildDirectedTreatment;
		public Dictionary<string, string> Extras = new Dictionary<string, string>();
	}
}

namespace GoogleMobileAds.iOS
{
	// Each native request is kept, as the lines of what was set on it, under its handle.
	internal static class Externs
	{
		internal static readonly Dictionary<IntPtr, List<string>> requests = new Dictionary<IntPtr, List<string>>();

		internal static IntPtr GADUCreateRequest()
		{
			var request = new IntPtr(requests.Count + 1);
			requests[request] = new List<string>();
			return request;
		}

		internal static void GADUAddKeyword(IntPtr request, string keyword) { requests[request].Add("keyword " + keyword); }
		internal static void GADUAddTestDevice(IntPtr request, string deviceId) { requests[request].Add("test device " + deviceId); }
		internal static void GADUSetBirthday(IntPtr request, int year, int month, int day) { requests[request].Add("birthday " + year + "-" + month + "-" + day); }
		internal static void GADUSetGender(IntPtr request, int genderCode) { requests[request].Add("gender " + genderCode); }
		internal static void GADUTagForChildDirectedTreatment(IntPtr request, bool childDirected) { requests[request].Add("child-directed " + childDirected); }
		internal static void GADUSetExtra(IntPtr request, string key, string value) { requests[request].Add("extra " + key + "=" + value); }
		internal static void GADUSetRequestAgent(IntPtr request, string requestAgent) { requests[request].Add("agent " + requestAgent); }
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public IntPtr banner;
	public bool interstitialLoaded;
	public int interstitialsShown;

	public void RequestBanner()
	{
		banner = Utils.BuildAdRequest(new AdRequest());
		Engine.Print("ad: AdMob banner requested");
	}

	public void RequestInterstitial()
	{
		Utils.BuildAdRequest(new AdRequest());
		interstitialLoaded = true;
		Engine.Print("ad: AdMob interstitial loaded");
	}

	public void ShowInterstitial()
	{
		if (!interstitialLoaded)
			return;
		interstitialLoaded = false;
		interstitialsShown++;
		Engine.Print("ad: AdMob interstitial shown");
	}
}
