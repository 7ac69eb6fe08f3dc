/*
 * Drives one level's puzzle: it listens for named notifications, reacts to item drops and
 * input-box events, and ends the level through GameManager. Start registers this component for
 * each notification name, each of which matches a handler method below. It also disables both
 * navigation buttons on the DaysController of the same GameObject. After that, camera scene
 * changes turn only the left button back on, and the right input-box event plays the winning
 * sequence.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day36Controller : MonoBehaviour {

  	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	public GameObject m_footprint;
	public GameObject m_Oclock;
	public GameObject m_Oweibolu;
	public GameObject m_gameCamera;
	public GameObject m_fadianji;
	public GameObject m_uiShoudiantongMengban;
	public GameObject m_kaiguan;
	public GameObject m_baoxianxiang;
	public GameObject m_bombLayer;
	public GameObject m_policeman; // 警察

	private bool isLiefengReady;
	private bool isReadyToWin;
	private bool isCatReady;

  	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "InputBoxClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "InputBoxClickedRight");

		// Both buttons start disabled, and nothing in this class turns the right one back on.
		GetComponent<DaysController>().setLeftBtnDisable();
		GetComponent<DaysController>().setRightBtnDisable();
	}

	private void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		// The sender must carry a gameCameraController; a state other than rightScene or
		// middleScene leaves the button as it is.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
			// 显示左侧Btn
			GetComponent<DaysController>().setLeftBtnEnable();
		} else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene){
			Debug.Log ("middleScene");
			// 隐藏左侧Btn
			GetComponent<DaysController>().setLeftBtnDisable();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	private void onDragEventHandle(Notification note)
	{
		// The sender's OBJColliderEventHandle supplies both sides of the drop: selfOBJ is the
		// dragged item and otherOBJ is what it landed on.
		var selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		var other = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + other.name);

		// Only the name part before the first underscore is compared, so an item named
		// Imageitem25tingzhengqi_2 still matches. Dropping it on OBJBaoxiangui consumes it and
		// sets the bomb layer's isTingzhengqiReady flag.
		if (selfOBJ.name.Split ('_') [0] == "Imageitem25tingzhengqi" && other.name == "OBJBaoxiangui") {
			Destroy (selfOBJ);
			m_bombLayer.GetComponent<bombLayerController> ().isTingzhengqiReady = true;
			return;
		} else if (selfOBJ.name.Split ('_') [0] == "Imageitem16Chuizi" && other.name == "OBJBaoxiangui") {
			return;
		}


		// Any other drop re-posts onClicked after 0.05 s, with the item's RectTransform as sender.
		DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (() => {
			NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
		}).Play ();

	}

	private void CatClicked(Notification note)
	{

	}


	// 输入框 左侧/右侧
	private void InputBoxClicked(Notification note)
	{
		// Shows the bomb layer; InputBoxClickedRight hides it again.
		m_bombLayer.gameObject.SetActive (true);
	}

	private void InputBoxClickedRight(Notification note)
	{
		m_bombLayer.gameObject.SetActive (false);
		SoundManager.instance.effect_Cheer ();
		// Win timeline from this call: the cat appears with smoke at 0.05 s. At 0.55 s the girl
		// moves over 0.1 s, her scale resets to 1, she plays girlzzDun and is drawn at sorting
		// order 4. GameClear runs at 1.55 s.
		DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (() => {
			m_OCat.SetActive(true);
			m_OCat.GetComponent<tk2dSpriteAnimator> ().Play ("catSmoke36");
			SoundManager.instance.effect_catsmoke ();
		}).AppendInterval (0.5f).AppendCallback (() => {
			m_OActorGirl.transform.DOMove(new Vector3 (4.011272f, -1.481939f, 0f), 0.1f);
			m_OActorGirl.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_OActorGirl.GetComponent<tk2dSpriteAnimator> ().Play ("girlzzDun");
			m_OActorGirl.GetComponent<tk2dSprite> ().SortingOrder = 4;
			SoundManager.instance.effect_CatHappy ();
		}).AppendInterval(1f).AppendCallback (()=>{
			GameManager.instance.GameClear();
		}).Play ();

	}
}
