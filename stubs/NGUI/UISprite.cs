// Stand-in for NGUI's sprite widget: it only holds the name of the sprite it shows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
