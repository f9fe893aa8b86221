using UnityEngine;

/// <summary>
/// An enemy's health. It dies at 0 hp or below.
/// </summary>
public class EnemyControl : MonoBehaviour {

	public float hp;

	public Animator _ani;

	public void hit (float _dame)
	{
		hp -= _dame;
		_ani.Play ("hit");
		if (hp <= 0) {
			_ani.Play ("die");
		}
	}
}
