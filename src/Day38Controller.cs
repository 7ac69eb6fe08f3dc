/*
 * Runs a level where a balloon item, released by poking the right curtain, must be dropped on the
 * white cat to win. Start registers the notification names handled below and switches off the
 * balloon's BoxCollider. OBJrightchuanglian switches the collider back on 13 s after a
 * notification arrives while the right window is in its glass state. Drops are matched by item
 * name prefix and target name: the balloon on the white cat clears the level, the fairy wand on
 * the white cat or on the cat loses (38-1 and 38-2), and anything else is re-posted as a click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day38Controller : MonoBehaviour {

  	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_OCat;
	public GameObject m_gameCamera;
	private int qiqiuNum;
	public GameObject m_Imageitem46qiqiu02;
	public GameObject m_OBJWindow;

  	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        	NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        	NotificationCenter.DefaultCenter().AddObserver(this, "OBJrightchuanglian");
        	// The balloon starts with its collider off, so it cannot be hit until
        	// OBJrightchuanglian enables it.
        	m_Imageitem46qiqiu02.GetComponent<BoxCollider>().enabled = false;
	}

	private void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
		} else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene){
			Debug.Log ("middleScene");
		}
	}

	//玩家戳开右侧窗帘后获得物品01

	private void OBJrightchuanglian(Notification note)
	{
		// Only the windows_Glass state starts the timer, and each qualifying notification starts
		// its own 10 s plus 3 s sequence.
		if(m_OBJWindow.GetComponent<OBJwindow27Controller>().mWindowsRightState == OBJwindow27Controller.WindowState.windows_Glass)
		{
			Debug.Log("触发触发");
			DOTween.Sequence ().AppendInterval (10f).AppendCallback (() => {
				m_Imageitem46qiqiu02.GetComponent<Animation>().Play("qiqiupiao");
			}).AppendInterval (3f).AppendCallback (() => {
				m_Imageitem46qiqiu02.GetComponent<BoxCollider>().enabled = true;
			}).Play ();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	// 把气球放在小白猫身上获得通关
	private void onDragEventHandle(Notification note)
	{
		var selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		var other = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + other.name);
		// Win path: the balloon is consumed, the white cat's first child is shown and the cat
		// floats to a fixed point over 1 s. The 1.05 s delay lets that move finish before the cat
		// sits and its first child pulses toward scale 1.2 in endless yoyo loops (-1). GameClear
		// follows 1.55 s later.
		if (selfOBJ.name.Split ('_') [0] == "Imageitem46qiqiu02" && other.name == "Imageitem49baimao") {
			Destroy (selfOBJ);
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.DOMove(new Vector3(-1.461686f, 0.9857882f, 0), 1);
			GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ().AppendInterval (1.05f).AppendCallback (()=>{
				SoundManager.instance.effect_CatHappy();
				m_OCat.GetComponent<OBJCatController> ().catsitdown ();
				m_OCat.transform.GetChild (0).gameObject.SetActive (true);
				m_OCat.transform.GetChild (0).DOScale (new Vector3(1.2f,1.2f,1), 0.5f).SetLoops (-1, LoopType.Yoyo);
			}).AppendInterval (1.55f).AppendCallback(()=>{
				GameManager.instance.GameClear ();
			}).Play ();
		} else if(selfOBJ.name.Split ('_') [0] == "Imageitem41xiannvbang" && other.name == "Imageitem49baimao") {// 将仙女棒粘在气球上 游戏失败
			// Both wand drops consume the wand, lock input and report a loss after 1.5 s. They
			// differ only in which target animates and in the loss code.
			Destroy(selfOBJ);
			GetComponent<DaysController> ().GameLock ();
			other.GetComponent<tk2dSpriteAnimator>().Play("baimao2shizi");
			SoundManager.instance.effect_catsmoke ();
			DOTween.Sequence().AppendInterval(1.5f).AppendCallback(()=>{
				Debug.Log ("gamelose 38-1");
				GameManager.instance.GameLose(38,1);
			}).Play ();
		} else if (selfOBJ.name.Split ('_') [0] == "Imageitem41xiannvbang" && other.name == "OBJCat") {	// GameOver
			Destroy(selfOBJ);
			GetComponent<DaysController> ().GameLock ();
			SoundManager.instance.effect_catsmoke ();
			other.GetComponent<tk2dSpriteAnimator>().Play("catSmoke");
			// 失败逻辑 等待1.5s
			DOTween.Sequence().AppendInterval(1.5f).AppendCallback(()=>{
				Debug.Log ("gamelose 38-2");
				GameManager.instance.GameLose(38,2);
			}).Play ();
		} else {
			// Any other drop re-posts onClicked for the dragged item after 0.05 s.
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (() => {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();
		}

	}

	private void CatClicked(Notification note)
	{

	}

}
