/*
 * Interstitial operations keyed by a param string: listener setup, loading, showing and test
 * output.
 */
using System;

namespace SDK.Common
{
	internal interface IntertitialAdClient
	{
		void setAdListener();
		void loadAds(String param);
		void loadAndShowAds(String param);
		void showAds(String param);
		void showTest(String str);
		void addDeviceTest(String str);
	}
}
