using UnityEngine;
using UnityEngine.Advertisements;
using SDK.Api;

/// <summary>
/// The menu: shows the banner, and unlocks the chosen character with a rewarded video.
/// </summary>
public class MenuControl : MonoBehaviour {

	public static MenuControl Instance;

	public BannerAdControl bannerAdControl;

	void Start () {
		Instance = this;
		bannerAdControl = new BannerAdControl ();
		bannerAdControl.showBanner (0);
	}

	public void unlock()
	{
		// Only a fully finished video unlocks the character saved by nvControl.ClickMe and starts
		// the level. A skip, a failure or an ad that isn't ready leaves the panel open.
		if (Advertisement.IsReady())
		{
			Advertisement.Show("rewardedVideo", new ShowOptions {
				resultCallback = result =>
				{
					if (result.ToString() == "Finished")
					{
						PlayerPrefs.SetInt("unlock"+PlayerPrefs.GetInt("indexnv"), 1);
						Application.LoadLevel ("a");
						bannerAdControl.hideBanner ();
					}
				}
			});
		}
	}
}
