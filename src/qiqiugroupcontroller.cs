/*
 * Pops child balloons one per BalloonBlast call, using a counter. The first call pops child 1, the
 * second child 2 and the third child 0. Each pop plays the animation, plays the balloon's sound
 * after 0.2 s, fades the sprite out from 0.7 s to 1.0 s and then deactivates it.
 */
using UnityEngine;
using DG.Tweening;

public class qiqiugroupcontroller : MonoBehaviour {

	public int balloonNum = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	//小孩拿气球的回调react事件
	public void BalloonBlast(){

		balloonNum++;
		int index = 1;
		// From the fourth call on, no branch matches and the index stays at its initial value of
		// 1.
		if (balloonNum == 1) {
			index = 1;
		} else if (balloonNum == 2) {
			index = 2;
		} else if (balloonNum == 3) {
			index = 0;
		}
		fuzhu (index);

	}

	private void fuzhu(int index){

		// GetChild throws if the group has fewer than index + 1 children, so at least three are
		// needed.
		var tempanimator = this.transform.GetChild (index).GetComponent<tk2dSpriteAnimator> ();
		tempanimator.Play ("qiqiubaozha");
		GameObject tempobj = this.transform.GetChild (index).gameObject;
		tempobj.GetComponent<AudioSource> ().PlayDelayed (0.2f);

		DOTween.Sequence().AppendInterval(0.7f)
			.AppendCallback(()=>{

				// The getter and setter run against the sprite's color each tween step, taking
				// alpha to 0 over 0.3 s. OnComplete then deactivates the balloon.
				DOTween.To(() => tempobj.GetComponent<tk2dSprite>().color, x=> tempobj.GetComponent<tk2dSprite>().color = x,  new Color(1f, 1f, 1f, 0f), 0.3f)
					.SetLoops(1, LoopType.Yoyo)
					.SetEase(Ease.InOutSine)
					.OnComplete(()=>{tempobj.gameObject.SetActive(false);});

			})
			.Play()
			;
	}

}
