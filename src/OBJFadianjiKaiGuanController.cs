/*
 * A two-state switch that the player clicks. Clicks use the same raycast-and-name check as the
 * other controls, but nothing gates it. Each accepted click flips mStateKaiGuan, plays on or off
 * animations on itself and on m_OBJFadianjiState, and shows or hides m_OBJFlash. It then posts
 * "FDJKaiGuanClicked". Start forces StateOn and starts an endless pulse on the flash sprite's
 * colour.
 */
using UnityEngine;
using DG.Tweening;

public class OBJFadianjiKaiGuanController : MonoBehaviour {
	
	private int layerInt;

	public GameObject m_OBJFadianjiState;

	public GameObject m_OBJFlash;
	
	public enum StateKaiGuan
	{
		StateOn,
		StateOff
		
	};
	public StateKaiGuan mStateKaiGuan;
	// Use this for initialization
	void Start () {

		layerInt = LayerMask.GetMask(new string[]{"gameActorLayer"});

		// Overrides any inspector value, so every instance starts switched on.
		mStateKaiGuan = StateKaiGuan.StateOn;
		
		// Tweens the flash colour toward white at alpha 0.1 and back forever (loops -1, Yoyo).
		// Each instance picks a random half-cycle between 0.1 and 0.2 s.
		DOTween.To (() => m_OBJFlash.GetComponent<tk2dSprite> ().color,
		            x => m_OBJFlash.GetComponent<tk2dSprite> ().color = x, 
		            new Color (1, 1, 1, 0.1f), Random.RandomRange (0.1f, 0.2f)).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.InOutSine);
	}

	// Update is called once per frame
	void Update () {
		
		// 控制关卡
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			
			
			Physics.Raycast(ray, out hit, 20f, layerInt);
			
			if (hit.collider && hit.collider.GetComponent<BoxCollider> () && hit.collider.gameObject.name == gameObject.name) {
				
				
				Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
				
				
				Debug.Log(hit.collider.gameObject.name);
				
				// The state flips before the notification is posted.
				hitObjState();
				
				// 发送notification
				NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "FDJKaiGuanClicked");
				
			}
			
		}
	}

	void hitObjState()
	{

		Debug.Log ("OBJFadianjiKaiGuanController");
		
		// Each branch plays its animations, then stores the new state and sets the flash to match:
		// On → Off hides it, Off → On shows it.
		switch (mStateKaiGuan) {
			
		case StateKaiGuan.StateOn:

			turnOff ();
			
			mStateKaiGuan = StateKaiGuan.StateOff;

			m_OBJFlash.SetActive (false);
			
			break;
			
			
		case StateKaiGuan.StateOff:
			turnOn ();
			
			mStateKaiGuan = StateKaiGuan.StateOn;

			m_OBJFlash.SetActive (true);
			
			break;

		default:

			break;


		}

	}

	/// <summary>
	/// Changes only animations and sound. Calling it from outside leaves mStateKaiGuan and
	/// m_OBJFlash unchanged.
	/// </summary>
	public void turnOff()
	{
		gameObject.GetComponent<tk2dSpriteAnimator> ().Play ("kaiguanOff");

		m_OBJFadianjiState.GetComponent<tk2dSpriteAnimator> ().Play ("stateOff");

		// 播放音效
		SoundManager.instance.effect_YouxijiBtn();

	}

	public void turnOn()
	{
		gameObject.GetComponent<tk2dSpriteAnimator> ().Play ("kaiguanOn");

		m_OBJFadianjiState.GetComponent<tk2dSpriteAnimator> ().Play ("stateOn");
		
		// 播放音效
		SoundManager.instance.effect_YouxijiBtn();
	}
}
