// Stand-in for the Google Mobile Ads plugin, the ad service, which is not to be had here. There is
// no network: LoadAd loads, and Show, Hide and Destroy only keep their state.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class InterstitialAd {
		internal bool loaded;
		internal bool shown;
		internal bool destroyed;

		public InterstitialAd(string adUnitId) { }

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request) {
			loaded = !destroyed;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			shown = loaded;
		}

		public void Destroy() {
			destroyed = true;
			loaded = false;
		}
	}

	public class BannerView {
		internal bool loaded;
		internal bool shown;
		internal bool destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request) {
			loaded = !destroyed;
			shown = loaded;
		}

		public void Show() {
			shown = loaded;
		}

		public void Hide() {
			shown = false;
		}

		public void Destroy() {
			destroyed = true;
			loaded = false;
			shown = false;
		}
	}
}
