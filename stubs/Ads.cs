// Stand-in for the ad SDKs (Google Mobile Ads, Chartboost, Unity Ads): no ads are served; what was loaded and shown is recorded for the host.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public bool ChildDirected;

		public class Builder
		{
			bool childDirected;

			public Builder TagForChildDirectedTreatment(bool tag)
			{
				childDirected = tag;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest { ChildDirected = childDirected };
			}
		}
	}

	public class BannerView
	{
		public string Id;
		public AdSize Size;
		public AdPosition Position;
		public AdRequest Request;
		public bool Visible;

		public BannerView(string id, AdSize size, AdPosition position)
		{
			Id = id;
			Size = size;
			Position = position;
		}

		public void LoadAd(AdRequest request)
		{
			// LoadAd only records the request and leaves the banner hidden until Show; the Google
			// Mobile Ads banner displays itself once it has loaded.
			Request = request;
		}

		public void Show()
		{
			Visible = true;
		}

		public void Hide()
		{
			Visible = false;
		}
	}

	public class InterstitialAd
	{
		public string Id;
		public AdRequest Request;
		public bool Loaded;
		public int ShownCount;

		public InterstitialAd(string id)
		{
			Id = id;
		}

		public void LoadAd(AdRequest request)
		{
			Request = request;
			Loaded = true;
		}

		// A loaded ad is shown once; showing again needs another LoadAd.
		public void Show()
		{
			if (Loaded)
			{
				ShownCount++;
				Loaded = false;
			}
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public readonly string Name;

		CBLocation(string name)
		{
			Name = name;
		}
	}

	public static class Chartboost
	{
		public static List<CBLocation> Cached = new List<CBLocation>();
		public static List<CBLocation> Shown = new List<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			Cached.Add(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Shown.Add(location);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;
		static ShowResult result;
		public static string InitializedId;
		public static int ShownCount;

		public static bool isSupported
		{
			// isSupported is fixed at false here, whereas Unity Ads reports true on its supported
			// mobile platforms.
			get { return false; }
		}

		// Host side: only a test makes an ad ready and chooses how a shown ad ends.
		public static void SetReadyForTest(bool isReady, ShowResult showResult)
		{
			ready = isReady;
			result = showResult;
		}

		public static void Initialize(string gameId)
		{
			InitializedId = gameId;
		}

		public static bool IsReady()
		{
			return ready;
		}

		public static bool IsReady(string placementId)
		{
			return ready;
		}

		public static void Show()
		{
			if (ready)
			{
				ShownCount++;
			}
		}

		public static void Show(string placementId, ShowOptions options)
		{
			if (ready)
			{
				ShownCount++;
			}
			options.resultCallback(ready ? result : ShowResult.Failed);
		}
	}
}
