/*
 * Runs one puzzle level by reacting to named notifications. The drag handler matches the dragged
 * item and its drop target against fixed name pairs. Each match starts a timed DOTween sequence
 * that locks input through DaysController and then unlocks it, clears the level through
 * GameManager, or posts onClicked from an item's RectTransform. Clicking the key always ends in
 * GameLose(34,1). Scene changes are only logged.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;

public class Day34Controller : MonoBehaviour {

	// image packages include quetsion inages and picked up items
	public GameObject m_OimageitemPackageController;

	public GameObject m_OActorGirl;
	public GameObject m_ODashu;

	public GameObject m_OCat;
	public GameObject m_gameCamera;
	public GameObject m_guizi;
	public GameObject m_OBJPolice;
	public GameObject m_Okey;
	public GameObject m_Oqiqiu;
	public GameObject m_OBJWindow;
	public GameObject m_OCitie;
	public GameObject m_maoxiangzi;
	public GameObject OBJbangongshidoor;
	

	void Start () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onOBJGuiziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "KeyClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "OBJrightchuanglian");


	}

	void OBJrightchuanglian(Notification note){
		// Nothing happens unless the right window's state is windows_Glass. In that case the
		// day34qiqiufly animation plays on m_Oqiqiu three seconds later, and input is not locked
		// in between.
		if (m_OBJWindow.GetComponent<OBJwindow27Controller> ().mWindowsRightState == OBJwindow27Controller.WindowState.windows_Glass) {
			Debug.Log ("触发触发");
			DOTween.Sequence ().AppendInterval (3f).AppendCallback (()=> {
				m_Oqiqiu.GetComponent<Animation>().Play("day34qiqiufly");
			}).Play ();
		}
	}

	void onOBJGuiziClicked(Notification note){
	}

	void SceneChange(Notification note){

		Debug.Log ("SceneChange");
		// Only logs which scene the sender's gameCameraController reports; no game state changes
		// here.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");

		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log ("middleScene");
		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.leftScene) {
			Debug.Log ("leftScene");
		} 

	}

	// Update is called once per frame
	void Update () {

	}

	void onDragEventHandle(Notification note){

		GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + otherOBJ.name);

		// selfOBJ is the dragged item and otherOBJ is its drop target. Only the part of selfOBJ's
		// name before the first underscore is compared, so Imageitem34CiTieBlue_2 still matches,
		// while otherOBJ's name must match in full.
		if (selfOBJ.name.Split ('_') [0] == "Imageitem34CiTieBlue" && otherOBJ.name == "Imageitem33key") {
			// 门刷开启
			Destroy (selfOBJ);
			// Input stays locked for the whole sequence: after 0.05 s the girl walks for 2 s, 2.05
			// s later the key is posted as clicked, and 1.05 s after that input unlocks, about
			// 3.15 s in all.
			gameObject.GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				m_OActorGirl.transform.GetChild(0).gameObject.SetActive(true);
				m_OActorGirl.transform.DOLocalMove(new Vector3(17.8284f,-3.9425f,0),2f).SetEase(Ease.InOutSine);
			}).AppendInterval (2.05f).AppendCallback (()=> {
				NotificationCenter.DefaultCenter().PostNotification(m_Okey.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).AppendInterval (1.05f).AppendCallback (()=> {
				gameObject.GetComponent<DaysController>().GameUnLock();
			}).Play ();

		} else if (selfOBJ.name.Split ('_') [0] == "Imageitem49baimao" && otherOBJ.name == "OBJempty") {
			// 白毛移动到杜树身上
			gameObject.GetComponent<DaysController>().GameLock ();
			// The item is pinned at a fixed world position and its BoxCollider is turned off, so
			// it stops registering hits.
			selfOBJ.transform.position = new Vector3 (13.1773f, -0.1327267f, 2f);
			selfOBJ.GetComponent<BoxCollider>().enabled = false;
			m_ODashu.GetComponent<tk2dSpriteAnimator>().Play("doctorDashuCheck");
			m_ODashu.transform.position = new Vector3 (16.04361f, -2.04812f, 0f);
			m_ODashu.transform.DOLocalMove(new Vector3(14.56441f,-1.137844f,0),1f);
			// Dashu starts at alpha 0.01 and fades to full opacity over 0.5 s while sliding for 1
			// s. Input unlocks when the fade completes, before the slide ends.
			m_ODashu.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.01f);
			DOTween.To (() => m_ODashu.GetComponent<tk2dSprite>().color, x => m_ODashu.GetComponent<tk2dSprite>().color = x, new Color(1f,1f,1f,1f), 0.5f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(()=>{
				gameObject.GetComponent<DaysController>().GameUnLock();
			});
			OBJbangongshidoor.GetComponent<BoxCollider>().enabled = false;
		}else if (selfOBJ.name.Split ('_') [0] == "Imageitem33key" && otherOBJ.name == "OBJlocker") {
			// 开柜子
			Destroy (selfOBJ);
			gameObject.GetComponent<DaysController>().GameLock ();
			// The locker fades to alpha 0 in 0.3 s. It is destroyed only once the fade completes,
			// and then the maoxiangziOpen animation plays.
			DOTween.To (() => otherOBJ.GetComponent<tk2dSprite>().color, x => otherOBJ.GetComponent<tk2dSprite>().color = x, new Color(1f,1f,1f,0), 0.3f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(()=>{
				Destroy (otherOBJ);
				m_maoxiangzi.GetComponent<tk2dSpriteAnimator>().Play("maoxiangziOpen");
			});

			// Runs alongside the fade: the happy sound plays at 0.9 s and GameClear is called at
			// 2.4 s.
			DOTween.Sequence ().AppendInterval (0.9f).AppendCallback (()=> {
				// 猫开心
				SoundManager.instance.effect_CatHappy();
			}).AppendInterval (1.5f).AppendCallback (()=> {
				GameManager.instance.GameClear();
			}).Play ();
		} else {
			// Any other pairing posts onClicked from the dragged item's RectTransform after 0.05
			// s, without locking input.
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play ();
		}
	}

	void CatClicked(Notification note){




	}

	void KeyClicked(Notification note){

		Debug.Log ("key clicked");
		// This click path always loses. The girl walks for 2 s, the police object appears 2.05 s
		// after the walk starts and slides in over 0.2 s, and GameLose(34,1) follows 1.05 s later.
		gameObject.GetComponent<DaysController>().GameLock ();
		DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (()=> {
			m_OActorGirl.transform.DOLocalMove(new Vector3(16.16119f,-2.549012f,0f),2f).SetEase(Ease.InOutSine);
		}).AppendInterval (2.05f).AppendCallback (()=> {
			m_OBJPolice.gameObject.SetActive(true);
			m_OBJPolice.transform.DOLocalMove (new Vector3 (12.53f, -1.417056f, 0f), 0.2f).SetEase (Ease.OutSine);
		}).AppendInterval(1.05f).AppendCallback(()=>{
			//输了 34-1
			Debug.Log("gamelose 34-1");
			GameManager.instance.GameLose(34,1);
		}).Play ();
	}

}
