/*
 * Implements a momentary switch. Each frame a left click is raycast from the main camera against
 * gameActorLayer. When the hit's name matches this object and the state is Off, the switch turns
 * On: the sprite goes transparent, "OBJXguangjikaiguanOn" is posted and a sound plays. After 0.2 s
 * a callback restores opacity, sets Off and posts "OBJXguangjikaiguanOff".
 */
using UnityEngine;
using DG.Tweening;

public class OBJXguangjikaiguanController : MonoBehaviour {

	public enum XState{
		On,
		Off
	}

	private int layerInt;
	public AudioSource clickedsound;
    public XState mXState;

	// Use this for initialization
	void Start () {
		layerInt = LayerMask.GetMask("gameActorLayer");

		// Start forces Off whatever the inspector holds, so the first click always gets through.
		mXState = XState.Off;
	}

	// Update is called once per frame
	void Update () {
		//射线判断按钮是否被点击
		if (Input.GetMouseButtonDown (0)) {

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			RaycastHit hit;

			Physics.Raycast (ray, out hit, 20, layerInt);
			if (hit.collider && hit.collider.GetComponent<BoxCollider> () && hit.collider.gameObject.name == gameObject.name) {
                hitObjState();

				Debug.DrawLine (ray.origin, hit.point, new Color (255, 0, 0), 5f);

				Debug.Log (hit.collider.gameObject.name);
			}
		}
	}

    //OBJXguangjikaiguanController的状态
    private void hitObjState() {

        // Clicks during the 0.2 s On window are ignored, which prevents overlapping restore
        // sequences.
        if (mXState == XState.Off) {
            mXState = XState.On;

            gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

            // Only schedules the restore; the On notification below still goes out first.
            clickedButton();

            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<RectTransform>(), "OBJXguangjikaiguanOn");

            clickedsound.Play();
        }
    }

	private void clickedButton(){
		DOTween.Sequence ()
			.AppendInterval (0.2f)
			.AppendCallback (() => {
				transform.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);

				mXState = XState.Off;

                NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<RectTransform>(), "OBJXguangjikaiguanOff");
			})
			.Play ()
			;
	}

}
