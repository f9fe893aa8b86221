/*
 * Drives a 2D side-scrolling player. Keyboard input in DoUpdate, or the public move and jump
 * methods called from UI, set held-key flags and a PlayerState, and DoUpdate turns the run state
 * into Rigidbody2D velocity. Collisions with objects tagged ground end jumps and detect vertical
 * faces, clearing isMove so running stops against a wall until the player turns away or leaves it.
 * hit lowers hp and can switch to die; gdie offers panelHs once, and hs can restore the player
 * through a rewarded video. The protected Do* methods sit behind the Unity callbacks, and DoStart
 * and DoUpdate can be overridden.
 */
using UnityEngine;
using SDK;
using SDK.Api;
using UnityEngine.Advertisements;
public class PlayerControl : MonoBehaviour {

	/// <summary>
	/// Set in DoStart to the most recently started player; UIControl reaches the ad control through
	/// it.
	/// </summary>
	public static PlayerControl Instance;

	public float hp;

	public float dame;

	public Rigidbody2D _rig;

	public Animator _ani;

	public float speedMove;

	public float speedJump;

	/// <summary>
	/// -1 for left, 1 for right; multiplied by speedMove to get horizontal velocity while running.
	/// </summary>
	public int directioonMove;

	/// <summary>
	/// Held-key flags; releasing one direction falls back to the other if it is still held.
	/// </summary>
	protected bool isClickRight;

	protected bool isClickLeft;

	protected bool isJump;

	protected bool isMove;

	protected bool isAttack;

	/// <summary>
	/// Object that is currently blocking horizontal movement; DoOnCollisionExit clears it when that
	/// object is left.
	/// </summary>
	protected GameObject stayGround;

	/// <summary>
	/// X of the blocking contact; moving away from it sets isMove true again.
	/// </summary>
	protected float PosGround;

	public Transform PosOrigin;

	public Transform PosTarget;

	public GameObject[] _hp;

	public GameObject _gameOver;

	public GameObject win;

	public GameObject PausePanel;


	public GameObject panelHs;

	/// <summary>
	/// Number of times gdie has shown panelHs, so the panel is offered only once.
	/// </summary>
	int counths;


	public InterstitialAdControl interAdControl;

	bool isLoadedGameOver;

	public PlayerState playerState;

	// Use this for initialization
	void Start () {
		DoStart ();
	}

	protected virtual void DoStart()
	{
		Instance = this;
		isMove = true;
		// PlayerPrefs.GetInt returns 0 when the key was never saved, so the animator parameter
		// then starts at 0.
		_ani.SetFloat ("indexnv", PlayerPrefs.GetInt("indexnv"));
		counths = 0;

		isLoadedGameOver = false;
		interAdControl = new InterstitialAdControl ();
		interAdControl.setAdListener ();
		interAdControl.AdLoaded += HandleAdLoaded;
		interAdControl.AdError += HandleAdError;
		interAdControl.AdDismissed += HandleAdDismissed;
	}

	// Update is called once per frame
	void Update () {
		DoUpdate ();
	}

	protected virtual void DoUpdate()
	{
		if (Input.GetKeyDown (KeyCode.RightArrow)) {

			OnMoveRight ();
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {

			OnMoveLeft ();
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) {

			Jump ();
		}

		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			
			OutMoveRight ();
		}
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {

			OutMoveLeft ();
		}

		// Escape is ignored while the win, game over or panelHs panel is open. A first press
		// pauses the game, and a second press while paused leaves for the menu, with timeScale
		// reset to 1 because a scale of 0 would carry over into the next scene.
		if (Input.GetKeyDown (KeyCode.Escape) && win.activeInHierarchy == false && _gameOver.activeInHierarchy == false && panelHs.activeInHierarchy == false ) {
			if (PausePanel.activeInHierarchy == true) {
				interAdControl.loadAndShowAds ("backtomenu");
				Time.timeScale = 1;
				Application.LoadLevel ("menu");
				AudioControl.Instance.OpenSound ("bt");
			} else {
				PausePanel.SetActive (true);
				Time.timeScale = 0;
			}
		}


		// Velocity is only forced while running and not blocked; otherwise x velocity stays as the
		// last handler set it.
		if (playerState == PlayerState.run && isMove == true)
			_rig.velocity = new Vector2 (directioonMove * speedMove, _rig.velocity.y);
		// Keeps the player within 3.2 units of the camera horizontally; with the camera at x 10, x
		// is held between 6.8 and 13.2.
		transform.position = new Vector2 (Mathf.Clamp (transform.position.x, Camera.main.transform.position.x - 3.2f, Camera.main.transform.position.x + 3.2f), transform.position.y);
	}

	void ChangeIsAttack()
	{
		isAttack = false;
	}

	public virtual void hit(float _dame)
	{
		// Once dead, further hits are ignored.
		if (playerState != PlayerState.die) {
			AudioControl.Instance.OpenSound ("plhit1");

			playerState = PlayerState.hit;
		
			_ani.Play ("hit");
			hp -= _dame;
			// Icon i stays visible while hp exceeds i; with three icons and hp 1.5, icons 0 and 1
			// show and icon 2 hides.
			for (int i = 0; i < _hp.Length; i++) {
				if (hp > i) {
					_hp [i].SetActive (true);
				} else {
					_hp [i].SetActive (false);
				}
			}
			if (hp <= 0) {

				playerState = PlayerState.die;

				_ani.Play ("die");

			} 
		}
	}
	/// <summary>
	/// Leaves the hit state and resumes whichever direction is still held, left first.
	/// </summary>
	void OutHit()
	{

		playerState = PlayerState.idle;

		isAttack = false;
		if (isClickLeft) {

			OnMoveLeft ();
		} else if (isClickRight) {

			OnMoveRight ();
		} else {

			Idle ();
		}

	}
  
	protected void Idle ()
	{

		playerState = PlayerState.idle;
		_rig.velocity = new Vector2 (0, _rig.velocity.y);

		_ani.Play ("idle");
	}

	public void Jump()
	{
		// Jumping is allowed only from idle or run, and only once until a ground landing clears
		// isJump.
		if (playerState == PlayerState.idle || playerState == PlayerState.run) {

			if (isJump == false) {
				isJump = true;

				_ani.Play ("jump_up");
				AudioControl.Instance.OpenSound ("jump");
				_rig.velocity = new Vector2 (_rig.velocity.x, speedJump);
			}

		}
	}

	public void OnMoveLeft()
	{

		isClickLeft = true;
		// A blocked player may move only away from the wall; with the wall at x 5 and the player
		// at x 4.6, moving left unblocks.
		if (isMove == false) {
			if (PosGround > transform.position.x) {
				isMove = true;
			}
		}
		if (playerState == PlayerState.idle && isJump == false) {

			_ani.Play ("run");
		}

		// The y rotation, 180 for left and 0 for right, is what DoOnCollisionStay reads to tell
		// which way the player faces.
		if (playerState == PlayerState.idle || playerState == PlayerState.run) {
			transform.eulerAngles = new Vector2 (0, 180);
			directioonMove = -1;
			playerState = PlayerState.run;
		}
	}

	public void OnMoveRight()
	{

		if (isMove == false) {
			if (PosGround < transform.position.x) {
				isMove = true;
			}
		}
		isClickRight = true;
		if (playerState == PlayerState.idle && isJump == false) {

			_ani.Play ("run");
		}

		if (playerState == PlayerState.idle || playerState == PlayerState.run) {
			transform.eulerAngles = new Vector2 (0, 0);
			directioonMove = 1;
			playerState = PlayerState.run;	
		}
	}

	public void OutMoveRight()
	{

		isClickRight = false;
		// While airborne, only the speed is stopped and not the animation, so the jump animation
		// keeps playing.
		if (isClickLeft) {

			OnMoveLeft ();
		} else if (playerState == PlayerState.run) {
			if (isJump == false) {
				
				Idle ();
			} else {

				playerState = PlayerState.idle;
				_rig.velocity = new Vector2 (0, _rig.velocity.y);	
			}
		}
	}

	public void OutMoveLeft()
	{

		isClickLeft = false;
		if (isClickRight) {

			OnMoveRight ();
		} else if (playerState == PlayerState.run) {
			if (isJump == false) {
				
				Idle ();
			} else {

				playerState = PlayerState.idle;
				_rig.velocity = new Vector2 (0, _rig.velocity.y);	
			}
		}
	}

	void CheckAttack(float _dame)
	{
		AudioControl.Instance.OpenSound ("plattack1");
		// Casts from PosOrigin toward PosTarget, as far as the distance between them, against
		// layer 9 only; each enemy-tagged collider hit takes _dame.
		RaycastHit2D[] hit2D = Physics2D.RaycastAll (PosOrigin.position, PosTarget.position - PosOrigin.position, Vector3.Distance (PosOrigin.position, PosTarget.position), 1 << 9);
		if (hit2D.Length > 0) {
			for (int i = 0; i < hit2D.Length; i++) {
				if (hit2D [i].collider.gameObject.tag == "enemy") {
					hit2D [i].collider.gameObject.GetComponent<EnemyControl> ().hit (_dame);
					AudioControl.Instance.OpenSound ("plhit1");
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		DoOnCollisionEnter (col);
	}

	protected void DoOnCollisionEnter(Collision2D col)
	{
		if (col.gameObject.tag == "ground") {
			// A single ground contact counts as a landing and ends the jump.
			if (col.contacts.Length < 2) {
				isJump = false;
				if (playerState != PlayerState.hit && playerState != PlayerState.attack) {

					playerState = PlayerState.idle;

					if (isClickLeft) {

						OnMoveLeft ();
					} else if (isClickRight) {

						OnMoveRight ();
					} else {

						Idle ();
					}
				}
			} else {
				// Two contacts at the same height mean a flat surface. It counts as a landing only
				// if it lies below position.y + 0.2: with the player at y 1.0, a contact at 1.1
				// lands but one at 1.3 does not.
				if (col.contacts [0].point.y == col.contacts [1].point.y) {

					if (col.contacts [0].point.y < (transform.position.y + 0.2f)) {

						isJump = false;
						if (playerState != PlayerState.hit && playerState != PlayerState.attack) {

							playerState = PlayerState.idle;

							if (isClickLeft) {

								OnMoveLeft ();
							} else if (isClickRight) {

								OnMoveRight ();
							} else {

								Idle ();
							}
						}
					}

				} else if (col.contacts [0].point.x == col.contacts [1].point.x) {
					// Two contacts sharing an x mean a vertical face, so running is blocked and
					// the wall position is stored.
					isMove = false;
					stayGround = col.gameObject;
					PosGround = col.contacts [0].point.x;
				}
			}

		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		DoOnCollisionExit (col);
	}

	protected void DoOnCollisionExit(Collision2D col)
	{
		// Unblocks only when the object being left is the recorded blocker, or when nothing is
		// recorded.
		if (stayGround == null || stayGround == col.gameObject) {
			isMove = true;
			stayGround = null;
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		DoOnCollisionStay (col);
	}

	protected void DoOnCollisionStay(Collision2D col)
	{
		// With one contact, the player is blocked only while facing it: the contact is left of the
		// player and the rotation is 180, or it is right and the rotation is 0.
		if (col.contacts.Length < 2) {
			PosGround = col.contacts [0].point.x;
			if (PosGround < transform.position.x) {

				if (transform.eulerAngles.y == 180) {
					isMove = false;
					stayGround = col.gameObject;
				}
			} else {

				if (transform.eulerAngles.y == 0) {
					isMove = false;
					stayGround = col.gameObject;
				}
			}
		} else {
			// With two contacts, only a vertical face, where both contacts share an x, can block.
			if (col.contacts [0].point.x == col.contacts [1].point.x) {
				PosGround = col.contacts [0].point.x;
				if (PosGround < transform.position.x) {

					if (transform.eulerAngles.y == 180) {
						isMove = false;
						stayGround = col.gameObject;
					}
				} else {

					if (transform.eulerAngles.y == 0) {
						isMove = false;
						stayGround = col.gameObject;
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// A trigger tagged next shows the win panel.
		if (col.gameObject.tag == "next") {
			win.SetActive (true);
            interAdControl.showAds("game_over");
		}
	}

	void gdie()
	{
		// The first call offers panelHs and later calls show game over; both freeze time.
		if (counths == 0)
		{
			panelHs.SetActive(true);
			counths++;
		}
		else
		{
			interAdControl.loadAndShowAds ("game_over");
			_gameOver.SetActive(true);

		}
		Time.timeScale = 0;
	}

	/// <summary>
	/// Declining the panel goes straight to game over.
	/// </summary>
	public void CloseHs()
	{
		panelHs.SetActive(false);
		interAdControl.loadAndShowAds ("game_over");
		_gameOver.SetActive (true);

	}


	public void hs()
	{
		// Nothing happens unless the video is ready and finishes; in every other case the panel
		// stays open.
		if (Advertisement.IsReady())
		{
			Advertisement.Show("rewardedVideo", new ShowOptions {
				resultCallback = result =>
				{
					if (result.ToString() == "Finished")
					{
						dismishs ();
					}
				}
			});
		}
	}

	/// <summary>
	/// Revives the player: time resumes, hp becomes 3, all icons show, and each enemy-tagged
	/// layer-9 collider within 1.5 units takes 15 damage.
	/// </summary>
	private void dismishs()
	{
		Time.timeScale = 1;
		panelHs.SetActive (false);
		_gameOver.SetActive (false);
		playerState = PlayerState.idle;
		Idle ();
		hp = 3;
		isAttack = false;
		isJump = false;
		for (int i = 0; i < _hp.Length; i++) {

			_hp[i].SetActive(true);
		}
		Collider2D[] collider2D = Physics2D.OverlapCircleAll (transform.position,1.5f, 1 << 9);
		if (collider2D.Length > 0) {
			for (int i = 0; i < collider2D.Length; i++) {
				if (collider2D[i].gameObject.tag == "enemy") {
					collider2D[i].gameObject.GetComponent<EnemyControl> ().hit (15);
					AudioControl.Instance.OpenSound ("plhit1");
				}
			}
		}
	}

	public void HandleAdLoaded (object sender, AdListenerEventAgr args)
	{
		// Only a load for the game_over param sets the flag.
		if (args.param == "game_over")
		{
			isLoadedGameOver = true;
		}
		interAdControl.showTest("HandleAdLoaded event received with param = " + args.param);
	}

	public void HandleAdError (object sender, AdListenerEventAgr args)
	{
	}

	public void HandleAdDismissed (object sender, AdListenerEventAgr args)
	{
		interAdControl.showTest("HandleAdDismissed event received with param = " + args.param);
	}

	public enum PlayerState
	{
		idle,
		run,
		attack,
		hit,
		die,
		hitfinal,
		wait
	}
}
