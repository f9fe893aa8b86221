/*
 * Shows one selectable item with a sprite name ending in ".1" while its unlock key is 0. Clicking
 * saves its index, then opens Showvideo if it is locked, or loads scene a and hides the menu
 * banner if it is unlocked.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class nvControl : MonoBehaviour {

	public int indexnv;
	public GameObject Showvideo;
	public UISprite spr;
	public string namespr;

	private void OnEnable()
	{
		if (PlayerPrefs.GetInt ("unlock" + indexnv) == 0)
		{
			spr.spriteName = namespr + ".1";
		}
		else
		{
			spr.spriteName = namespr;
		}
	}

	public void ClickMe()
	{
		if (PlayerPrefs.GetInt ("unlock" + indexnv) == 0)
		{
			Showvideo.SetActive(true);
			PlayerPrefs.SetInt("indexnv", indexnv);
		}
		else
		{
			PlayerPrefs.SetInt("indexnv", indexnv);
			Application.LoadLevel ("a");
			MenuControl.Instance.bannerAdControl.hideBanner ();
		}
	}
}
