/*
 * A push toggle whose shoudongFlag decides which controls respond. LineItemController acts only
 * while the flag is true, and OBJyaoganController only while it is false. Clicks count only while
 * OBJyouxijiController's randtime03 equals -1. Each accepted click flips the flag, plays the down
 * or up animation and a sound, then posts "AnniuClicked".
 */
using UnityEngine;
using DG.Tweening;

public class OBJanniuController : MonoBehaviour {
	
	public GameObject OBJyouxiji;

	private int layerInt;

	/// <summary>
	/// Public and read every frame by the tile and lever controllers; changing it elsewhere
	/// switches their input at once.
	/// </summary>
	public bool shoudongFlag;

	// Use this for initialization
	void Start () {

		layerInt = LayerMask.GetMask(new string[]{"gameActorLayer"});
	}
	
	// Update is called once per frame
	void Update () {
		// Any value other than -1 disables the button entirely for that frame.
		if (OBJyouxiji.GetComponent<OBJyouxijiController>().randtime03 != -1) {
			
			return;
		} else {

			// 控制关卡
			if (Input.GetMouseButtonDown (0)) {
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				RaycastHit hit;
				
				
				Physics.Raycast(ray, out hit, 20f, layerInt);
				
				if (hit.collider && hit.collider.GetComponent<BoxCollider> () && hit.collider.gameObject.name == gameObject.name) {
					
					
					Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
					
					
					Debug.Log(hit.collider.gameObject.name);
					
					hitObjState();
					
					// 发送notification
					NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJanniuController>(), "AnniuClicked");
				}
				
			}

		}
	}


	void hitObjState()
	{
		if (!shoudongFlag) {
			
			setAnniuDown ();
			
			shoudongFlag = true;

			// 播放音效
			SoundManager.instance.effect_YouxijiBtn();
			
		} else {
			
			setAnniuUp ();
			
			shoudongFlag = false;

			// 播放音效
			SoundManager.instance.effect_YouxijiBtn();
		}

	}

	/// <summary>
	/// Animation only; shoudongFlag is not changed, so callers must keep the two consistent.
	/// </summary>
	public void setAnniuUp()
	{
		gameObject.GetComponent<tk2dSpriteAnimator> ().Play ("clickedUp");

	}

	public void setAnniuDown()
	{
		gameObject.GetComponent<tk2dSpriteAnimator> ().Play ("clickedDown");
		
	}
}
