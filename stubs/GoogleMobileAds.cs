// Stand-in for the mobile ads plug-in, which cannot be had here: no ad service is asked. An ad loads at once,
// and showing it prints its unit and dismisses it. A banner behaves as an interstitial does.
using System;

namespace GoogleMobileAds.Api {
	public enum Gender { Unknown, Male, Female }
	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public class Builder {
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd {
		private readonly string adUnitId;
		private bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public bool IsLoaded() => loaded;
		public void Show() {
			loaded = false;
			Console.WriteLine("Ad shown: " + adUnitId);
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : InterstitialAd {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
	}
}
