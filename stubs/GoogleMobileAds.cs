// Stand-in for the Google Mobile Ads SDK: it shows no ads and reaches no network. Each call prints
// what it was asked and raises the events that would follow: a load with an id succeeds, and a
// loaded interstitial is shown once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	/// <summary>What a banner and an interstitial share: an id, loading and the events.</summary>
	public abstract class AdBase
	{
		public event EventHandler<EventArgs> AdLoaded, AdFailedToLoad, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		protected readonly string id;
		protected bool loaded, destroyed;

		protected AdBase(string id) => this.id = id;

		/// <summary>A destroyed ad prints nothing, and Show finds it not loaded.</summary>
		protected void Say(string what)
		{
			if (!destroyed)
				Debug.Log(GetType().Name + " " + id + ": " + what);
		}

		public void Destroy()
		{
			Say("destroy");
			destroyed = true;
			loaded = false;
		}

		public void LoadAd(AdRequest request)
		{
			Say("load");
			loaded = !string.IsNullOrEmpty(id);
			(loaded ? AdLoaded : AdFailedToLoad)?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The ad is opened, and the user closes it at once.</summary>
		protected void Open()
		{
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdBase
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
		public void Show() => Say("show");
		public void Hide() => Say("hide");
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded)
				return;
			Say("show");
			loaded = false;
			Open();
		}
	}
}
