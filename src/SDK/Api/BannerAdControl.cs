using SDK.Common;

namespace SDK.Api
{
	/// <summary>
	/// Shows or hides the banner through the network's client.
	/// </summary>
	public class BannerAdControl
	{
		BannerAdClient client = new BannerClient ();

		public void showBanner (int position)
		{
			client.showBanner (position);
		}

		public void hideBanner ()
		{
			client.hideBanner ();
		}
	}
}
