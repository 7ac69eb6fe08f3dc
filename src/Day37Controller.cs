/*
 * Runs a level built around a microwave, a clock and a key. Dragging the ice key into the
 * microwave starts a count of clock clicks, and that count then decides between placing the red
 * key and an explosion. keyInWeibolu and the clockController's clickedTimes are the shared state:
 * the drag handler sets the flag and zeroes the count, while onTimeClicked and the microwave open
 * and close handlers read the count. Touching the key ends in loss 37-1, and a count of six or
 * more ends in loss 37-2 through result_bomb. Dropping the key item on the locker opens the cat
 * box and clears the level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day37Controller : MonoBehaviour {

  	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_gameCamera;
	public GameObject m_guizi; // 柜子
	public GameObject m_OIceKey; // 红钥匙

	public GameObject m_Oclock;
	public GameObject m_Oweibolu;

	public GameObject m_Okey; // 小女孩捡到的钥匙中间点选容器

	public GameObject m_maoxiangzi; // 猫箱子
	public GameObject m_bomb; // 炸弹

	/// <summary>
	/// Set true once the ice key has been placed in the microwave by a drop; until then clock
	/// clicks are ignored.
	/// </summary>
	public bool keyInWeibolu;

	public GameObject m_girlImage;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver(this, "MaoziClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
		NotificationCenter.DefaultCenter().AddObserver(this, "onWeiboluOpen");
		NotificationCenter.DefaultCenter().AddObserver(this, "onWeiboluClose");
		NotificationCenter.DefaultCenter().AddObserver(this, "onOBJGuiziClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "onTimeClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "KeyClicked");
	}

	private void onOBJGuiziClicked(Notification note)
	{
		
	}

	/// <summary>
	/// Locks input, flashes the girl image at 0.01 s, switches her animation at about 2 s and
	/// reports loss 37-1 at about 3.5 s.
	/// </summary>
	private void KeyClicked(Notification note)
	{
		GetComponent<DaysController>().GameLock();
		// 闪烁已经摸到了钥匙
		DOTween.Sequence ().AppendInterval (0.01f).AppendCallback (() => {
			FindRedKey();
		}).AppendInterval (2f).AppendCallback (() => {
			m_girlImage.GetComponent<tk2dSpriteAnimator> ().Play ("girlzzredkey");
		}).AppendInterval (1.5f).AppendCallback (() => {
			GameManager.instance.GameLose(37, 1);
		}).Play ();
	}

    	private void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
		} else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene){
			Debug.Log ("middleScene");
		} else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene){
			Debug.Log ("leftScene");
		}
	}

	// 点击时钟
	private void onTimeClicked(Notification note)
	{
		// Clock clicks do nothing before the key is in the microwave.
		if (!keyInWeibolu)
			return;

		// While the door is open, the count restarts from zero, so the clicks only count with the
		// door closed.
		if (m_Oweibolu.GetComponent<OBJWeiboluController> ().mWeiboluState == OBJWeiboluController.WeiboluState.weibolu_Opend)
		{
			m_Oclock.GetComponent<clockController> ().clickedTimes = 0;
		} else {

			// The count is read from the clicked clock's own clockController, not from m_Oclock.
			int times = note.sender.gameObject.GetComponent<clockController> ().clickedTimes;
			// 0 to 4 clicks wait. Exactly 5 finishes the microwave run, because the branch before
			// takes everything below 5. Six or more explodes.
			if (times < 3) {
				// 预备状态
			} else if (times < 5) {
				
			} else if (times <= 5) {
				m_Oweibolu.GetComponent<OBJWeiboluController> ().playFinished ();
			} else if (times >= 6) {
				result_bomb ();
			}
		}
	}


	// Update is called once per frame
	void Update () {
	}

	// 微波炉打开获失败的回调
	private void onWeiboluOpen(Notification note)
	{
		Debug.Log ("onWeiboluOpen");
		// Opening uses the same count: up to 4 aborts and resets it to zero, exactly 5 moves the
		// key into the microwave, and 6 or more explodes.
		int times = m_Oclock.GetComponent<clockController> ().clickedTimes;
		if (times <= 4) {
			m_Oclock.GetComponent<clockController>().clickedTimes = 0;
		} else if (times <= 5) {
			// 此时已经播放完毕 使用传会函数把小猫钥匙传入微波炉
			if (m_Okey == null)
				return;
			
			// The key is reparented under the microwave and placed in its local space, so it moves
			// with it. The microwave's BoxCollider is then turned off, which takes it out of
			// collider hit tests.
			m_Okey.transform.parent = m_Oweibolu.transform;
			m_Okey.transform.localPosition = new Vector3 (-1.742306f, -0.7105863f, 0);
			m_Okey.GetComponent<tk2dSpriteAnimator>().Play("redKey");
			m_Oweibolu.gameObject.GetComponent<OBJWeiboluController> ().itemsContained = m_Okey.gameObject;
			m_Oweibolu.GetComponent<BoxCollider> ().enabled = false;
		} else {
			// 用于预防意外情况
			if (m_Okey == null)
				return;
			
			result_bomb ();
		}
	}

	// 微波炉关闭失败的回调
	private void onWeiboluClose(Notification note)
	{
		Debug.Log ("onWeiboluClose");
		int times = m_Oclock.GetComponent<clockController> ().clickedTimes;
		// Closing only matters once the count has passed 5.
		if(times >= 6) {
			result_bomb();
		}
	}


	// 找到红色钥匙
	private void FindRedKey()
	{
		// Tweens the girl sprite's color to opaque white over 0.3 s with sine easing, which serves
		// as the flash marking the key as touched.
		DOTween.To (() => m_girlImage.GetComponent<tk2dSprite> ().color, x => m_girlImage.GetComponent<tk2dSprite> ().color = x, new Color (1, 1, 1, 1.0f), 0.3f).SetLoops (1, LoopType.Yoyo).SetEase (Ease.InOutSine);
	}



	private void onDragEventHandle(Notification note)
	{
		var selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		var other = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + other.name);

		// 小猫钥匙拖入微波炉
		if (selfOBJ.name.Split ('_') [0] == "Imageitem51Icekey" && other.name == "OBJWeibolu") {

			// 锁死 防止连续触发
			GetComponent<DaysController> ().GameLock ();
			// The 0.05 s step opens the door if it is closed, parks the key inside at half scale
			// and sets keyInWeibolu. After 2 s the door closes, the clock count goes back to zero
			// and input unlocks, in that order.
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (() => {
				if(other.gameObject.GetComponent<OBJWeiboluController>().mWeiboluState == OBJWeiboluController.WeiboluState.weibolu_Closed)
				{
					other.gameObject.GetComponent<OBJWeiboluController>().playOpenGate();
				}
				other.gameObject.GetComponent<OBJWeiboluController>().itemsContained = selfOBJ.gameObject;
				selfOBJ.transform.parent = other.transform;
				// The field is overwritten with the dragged item.
				m_OIceKey = selfOBJ.gameObject;
				m_OIceKey.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				m_OIceKey.transform.localPosition = new Vector3 (-1.667655f, -0.688488f, 0);
				keyInWeibolu = true;
				
			}).AppendInterval (2f).AppendCallback (() => {
				// 微波炉大小与动画还原
				other.gameObject.GetComponent<OBJWeiboluController>().playCloseGate();
				// 定时器归零
				m_Oclock.GetComponent<clockController> ().clickedTimes = 0;
				this.GetComponent<DaysController> ().GameUnLock ();
			}).Play ();
			return;

		}  else if (selfOBJ.name.Split ('_') [0] == "Imageitem60shoutao" && other.name == "Imageitem33key") {
			// The glove is consumed, and the key item gets onClicked as if it had been clicked.
			Destroy (selfOBJ);
			NotificationCenter.DefaultCenter().PostNotification(other.gameObject.GetComponent<RectTransform>(), "onClicked");
		} else if(selfOBJ.name.Split ('_') [0] == "Imageitem33key" && other.name == "OBJlocker"){
			// Dropping the key on the locker consumes the key and fades the locker to transparent
			// over 0.3 s. The locker is then destroyed and the cat box plays its open animation.
			Destroy (selfOBJ);

			//开始消失的动画
			GetComponent<DaysController> ().GameLock ();
			DOTween.To (() => other.GetComponent<tk2dSprite> ().color, x => other.GetComponent<tk2dSprite> ().color = x, new Color (1, 1, 1, 0.0f), 0.3f).SetLoops (1, LoopType.Yoyo).SetEase (Ease.InOutSine).OnComplete(()=>{
				Destroy(other);
				m_maoxiangzi.GetComponent<tk2dSpriteAnimator>().Play("maoxiangziOpen");
			});
			// Runs alongside the fade: the happy sound plays at 0.9 s and GameClear runs at 2.4 s.
			DOTween.Sequence ().AppendInterval (0.9f).AppendCallback (() => {
				SoundManager.instance.effect_CatHappy ();
			}).AppendInterval (1.5f).AppendCallback (() => {
				GameManager.instance.GameClear ();
			}).Play ();

		} else {
			// Any unmatched drop re-posts onClicked for the dragged item after 0.05 s.
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (() => {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();
		}
	}

	private void CatClicked(Notification note)
	{

	}

	private void result_bomb()
	{
		// Locks input and moves the bomb to a fixed world position. 0.01 s later it plays the bomb
		// animation, a 0.5 s elastic scale-up to 2 and the sound, then reports loss 37-2 one
		// second after that.
		GetComponent<DaysController> ().GameLock ();
		DOTween.Sequence ().AppendInterval (0.01f).AppendCallback (() => {
			m_bomb.transform.position = new Vector3(14.55813f, -1.362586f, 2);
		}).AppendInterval (0.01f).AppendCallback (() => {
			m_bomb.GetComponent<OBJbombController> ().playBomb ();
			DOTween.To (() => m_bomb.transform.localScale, x => m_bomb.transform.localScale = x, new Vector3 (2f, 2f, 1f), 0.5f).SetLoops (1, LoopType.Yoyo).SetEase (Ease.InOutElastic);
			SoundManager.instance.effect_Bomb ();
		}).AppendInterval (1f).AppendCallback (() => {
			Debug.Log ("gamelose 37-2");
			GameManager.instance.GameLose(37, 2);
			}).Play ();
	}
	

}
