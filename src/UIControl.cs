/*
 * Button handlers for leaving to the menu, replaying the loaded scene or advancing to the next
 * one; home and replay reset timeScale to 1 before loading, and all three play a button sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UIControl : MonoBehaviour {

	public void home ()
	{
		PlayerControl.Instance.interAdControl.showAds ("backtomenu");
		Time.timeScale = 1;
		Application.LoadLevel ("menu");
		AudioControl.Instance.OpenSound ("bt");
	}

	public void replay()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
		AudioControl.Instance.OpenSound ("bt");
	}

	public void Next()
	{
		// Scenes below index 8 advance by one and others return to the menu. Scenes 4 to 7 that
		// are still locked first try a rewarded video, which stores the unlock key on Finished;
		// any other result, or a video that is not ready, still advances.
		if (Application.loadedLevel < 8) {
			if (Application.loadedLevel >= 4) {
				if (PlayerPrefs.GetInt("unlocklv"+Application.loadedLevel)==0)
				{
					if (Advertisement.IsReady())
					{
						Advertisement.Show("rewardedVideo", new ShowOptions {
							resultCallback = result =>
							{
								if (result.ToString() == "Finished")
								{
									PlayerPrefs.SetInt("unlocklv"+Application.loadedLevel, 1);
									Application.LoadLevel (Application.loadedLevel + 1);
								}
								else
								{
									Application.LoadLevel (Application.loadedLevel + 1);
								}
							}
						});
					}
					else
					{
						Application.LoadLevel (Application.loadedLevel + 1);
					}
				}
				else
				{
					Application.LoadLevel (Application.loadedLevel + 1);
				}
			}
			else
			{
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		} else {
			Application.LoadLevel ("menu");
		}
		AudioControl.Instance.OpenSound ("bt");
	}

}
