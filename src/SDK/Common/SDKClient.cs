/*
 * SDK startup, app exit, loading and showing exit ads, test output, and default ad settings
 * applied per param or to all params.
 */
using System;

namespace SDK.Common
{
	internal interface SDKClient
	{
		void startSDK();
		void exitApp();
		void showTest(String str);
		void showExitAds();
		void loadExitAds();
		bool isExitAdLoaded();
		void setDefaultAds(String param, String type, String idads, int first, int next, int freAds, int freBottomAds, int back, int color);
		void setDefaultAdsAllParam(String type, String idads, int first, int next, int freAds, int freBottomAds, int back, int color);
	}
}
