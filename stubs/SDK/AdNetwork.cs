// Stand-in for the ad network behind src/SDK/Common: no ad is fetched or shown. A placement counts
// as loaded once asked for, and showing it uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SDK.Common
{
	internal class InterstitialClient : IntertitialAdClient
	{
		IAdListener owner, listener;
		HashSet<String> loaded = new HashSet<String> ();

		public InterstitialClient (IAdListener owner) { this.owner = owner; }

		// Callbacks reach the owner only once it has set itself as the listener.
		public void setAdListener () { listener = owner; }

		public void loadAds (String param)
		{
			loaded.Add (param);
			listener?.onLoaded (param);
		}

		public void showAds (String param)
		{
			if (loaded.Remove (param))
				listener?.onDismissed (param);
			else
				listener?.onError (param, "no ad loaded");
		}

		public void loadAndShowAds (String param)
		{
			loadAds (param);
			showAds (param);
		}

		public void showTest (String str) { Debug.Log (str); }

		public void addDeviceTest (String str) { }
	}

	internal class BannerClient : BannerAdClient
	{
		public void showBanner (int position) { Debug.Log ("banner shown at " + position); }

		public void hideBanner () { Debug.Log ("banner hidden"); }
	}
}
