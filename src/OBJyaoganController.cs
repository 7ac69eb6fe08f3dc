/*
 * A lever that can be clicked only while the OBJanniu toggle is off. A hit passing the usual
 * raycast and name check plays a sound and a two-step local movement, then posts "shakeYaogan".
 */
using UnityEngine;
using DG.Tweening;

public class OBJyaoganController : MonoBehaviour {


	public GameObject OBJyouxiji;
	private int layerInt;

	// Use this for initialization
	void Start () {
	
		layerInt = LayerMask.GetMask(new string[]{"gameActorLayer"});
	}
	
	// Update is called once per frame
	void Update () {

		if (OBJyouxiji.GetComponent<OBJyouxijiController>().OBJanniu.GetComponent<OBJanniuController>().shoudongFlag) {

			return;
		}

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
				NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJyaoganController>(), "shakeYaogan");
				
			}
			
		}
	}

	public void hitObjState()
	{

		// 播放音效
		SoundManager.instance.effect_youxijiYaoGan();

		// The second move waits 0.5 s, so it starts as the first ends, and the whole swing takes 1
		// s. Both targets are absolute local positions, so the lever always ends at the same spot.
		transform.DOLocalMove (new Vector3 (2.431787f, 0.2134093f, 0), 0.5f).SetEase (Ease.InOutSine);
		transform.DOLocalMove (new Vector3 (2.280448f, 0.6037639f, 0), 0.5f).SetEase (Ease.InOutSine).SetDelay(0.5f);

	}
}
