/*
 * Runs one puzzle level from notifications: dragging an item onto a scene object, clicking the
 * cat, clicking the poster and a window change each start a timed DOTween sequence, mostly wrapped
 * in the DaysController GameLock/GameUnLock pair so input is blocked while it plays. Three flags
 * carry progress between handlers: breaking the crack enables the cat, and filling the empty bowl
 * either wins at once or arms the cat so a later click wins. Putting full food where the dog can
 * reach it ends in GameLose(38,1), while catResult ends in GameClear.
 */
using UnityEngine;
using DG.Tweening;

public class Day38newController : MonoBehaviour {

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
	public GameObject m_liefeng;
	public GameObject m_Odog;
	public GameObject m_maopeng;
	public GameObject m_OMaoliangEmpty;
	public GameObject m_zhuozi;
	/// <summary>
	/// Set once the dog has left with the bone; dogeatResult checks it.
	/// </summary>
	bool isDogReady;
	/// <summary>
	/// Set when the hammer breaks the crack; checked when the empty bowl gets filled.
	/// </summary>
	bool isliefengReady;
	/// <summary>
	/// Set when the bowl is filled before the crack is broken, so CatClicked can finish the level
	/// later.
	/// </summary>
	bool ismaoliangReady;

	void Start ()
	{ 
		// Each registered name matches a handler method of this class below.
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked"); 
		NotificationCenter.DefaultCenter().AddObserver(this,"SceneChange");
		NotificationCenter.DefaultCenter().AddObserver(this,"OBJrightchuanglian");  
		NotificationCenter.DefaultCenter().AddObserver(this,"HaiBaoClicked");
		 
	}

	void OBJrightchuanglian(Notification note)
	{
		// The balloon flies only when the right window is in its glass state, and only after a 3 s
		// delay; input stays unlocked meanwhile.
		if(m_OBJWindow.GetComponent<OBJwindow27Controller>().mWindowsRightState == OBJwindow27Controller.WindowState.windows_Glass)
		{
			Debug.Log("触发触发");
			DOTween.Sequence().AppendInterval(3.0f).AppendCallback(()=>{
				m_Oqiqiu.GetComponent<Animation>().Play("day34qiqiufly");
			}).Play();
		}
	}

	void HaiBaoClicked(Notification note)
	{
		Debug.Log("HaiBaoClicked");
		this.GetComponent<DaysController>().GameLock();
		// Fades the clicked poster's alpha to 0 over 0.3 s; a loop count of 1 plays the tween
		// once, so the Yoyo type never reverses it and the poster stays transparent.
		DOTween.To (() => {
			return note.sender.GetComponent<tk2dSprite>().color;
		}, x => {
			note.sender.GetComponent<tk2dSprite>().color = x;
		}, new Color(1,1,1,0), 0.3f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(()=>{
			// The crack only accepts drops after the poster has faded.
			m_liefeng.GetComponent<BoxCollider>().enabled = true;
			this.GetComponent<DaysController>().GameUnLock();
		});
	}

	void SceneChange(Notification note)
	{
		Debug.Log("SceneChange");
		// Each branch only logs the camera's current scene.
		if(note.sender.GetComponent<gameCameraController>().m_sceneState== gameCameraController.SceneState.rightScene)
		{
			Debug.Log("rightScene");

		}
		else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
		{
			Debug.Log("middleScene");
		}
		else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
		{
			Debug.Log("leftScene");
		}
	}


	void dogeatResult()
	{

		// Losing sequence: the dog walks 2 s, eats 1 s, the bowl empties 1 s, then the level is
		// lost; it is never unlocked because the level ends.
		if(!isDogReady)
		{
			this.GetComponent<DaysController>().GameLock();
			DOTween.Sequence().AppendInterval(0.05f).AppendCallback(()=>{
				Debug.Log("dog catoon");
				m_Odog.transform.DOLocalMove(new Vector3(13.1f,-3.3f,0), 2, false);
				m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogwalk");
			}).AppendInterval(2.0f).AppendCallback(()=>{
				m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogeat");
			}).AppendInterval(1.0f).AppendCallback(()=>{
				m_maopeng.GetComponent<tk2dSpriteAnimator>().Play("fullToEmpty");
			}).AppendInterval(1.0f).AppendCallback(()=>{
				GameManager.instance.GameLose(38,1);
			}).Play();
		}
	}
	void Update ()
	{ 
	}
		 
	void onDragEventHandle(Notification note)
	{
		// selfOBJ is the dragged item and otherOBJ the drop target; branches are tested in order
		// and the first match wins.
		GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
		Debug.Log(" the image is :" + obj01.name);
		Debug.Log(" the obj is :" + obj02.name);
		// Items match by the name part before the first underscore, so "Imageitem22gutou_3" counts
		// as "Imageitem22gutou", while targets mostly match by full name.
		if(obj01.name.Split('_')[0] == "Imageitem22gutou" && obj02.name == "OBJdog")
		{
			obj01.transform.localPosition = new Vector3(0.37f,-2.85f,0);
			// Reparenting makes the bone move with the dog for the rest of the sequence.
			obj01.transform.parent = obj02.gameObject.transform;
			obj01.GetComponent<tk2dSprite>().SortingOrder = 5;
			this.GetComponent<DaysController>().GameLock();
			DOTween.Sequence().AppendInterval(0.1f).AppendCallback(()=>{
				obj01.transform.localScale = new Vector3(-1,1,1);
				obj01.transform.localPosition = new Vector3(1.69f,-0.4046369f,2);
				obj02.transform.localScale = new Vector3(-1,1,1);
				obj02.GetComponent<OBJDogController>().dogeat();
			}).AppendInterval(1.0f).AppendCallback(()=>{
				obj01.transform.localPosition = new Vector3(1.86f,0.54f,2);
				// The walk is set to 3 s, but the dog is hidden 1.5 s later, so it vanishes
				// partway.
				obj02.transform.DOMove(new Vector3(-14.87f,-2.445363f,2),3, false);
				obj02.GetComponent<OBJDogController>().dogwalk();
			}).AppendInterval(1.5f).AppendCallback(()=>{
				isDogReady = true;
				obj02.SetActive(false);
				this.GetComponent<DaysController>().GameUnLock();
				// Total 0.1 + 1 + 1.5 = 2.6 s before unlock; only then can the bowl be clicked.
				m_maopeng.GetComponent<BoxCollider>().enabled = true;
			}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem16Chuizi" && obj02.name == "OBJLiefeng")
		{
			Debug.Log("Imageitem16Chuizi");
			obj01.GetComponent<tk2dSprite>().SortingOrder = 7;
			obj01.transform.position = new Vector3(-0.945297f,6.236712f,2);
			// Swing: up to 45° in 0.5 s, down to -15° in 0.15 s; the crack animation starts when
			// the swing lands.
			obj01.transform.DORotate(new Vector3(0,0,45), 0.5f);
			this.GetComponent<DaysController>().GameLock();
			DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{
				obj01.transform.DORotate(new Vector3(0,0,-15), 0.15f);
			}).AppendInterval(0.15f).AppendCallback(()=>{
				SoundManager.instance.effect_LieFeng();
				obj02.GetComponent<tk2dSpriteAnimator>().Play("liefeng");
				Destroy(obj01);
			}).AppendInterval(0.1f).AppendCallback(()=>{
				obj02.GetComponent<OBJliefengController>().setItemVisiable();
				this.GetComponent<DaysController>().GameUnLock();
				// Breaking the crack is what makes the cat clickable.
				m_OCat.GetComponent<BoxCollider>().enabled = true;
				isliefengReady = true;
			}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem08Maoliang" && obj02.name == "OBJlajitong")
		{ 
			Destroy(obj01);
			m_OMaoliangEmpty.SetActive(true);
			// The empty bowl appears and drops; 1.55 s later onClicked is posted with its
			// RectTransform as sender.
			m_OMaoliangEmpty.GetComponent<OBJmaoliang>().dropmaoliang();
			this.GetComponent<DaysController>().GameLock();
			DOTween.Sequence().AppendInterval(1.55f).AppendCallback(()=>{
				NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangEmpty.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem53maoliangEmpty" && obj02.name == "OBJzhuozi")
		{
			obj01.GetComponent<tk2dSprite>().SortingOrder = 8;
			obj01.transform.position = new Vector3(2,1.4f,0);
			obj01.GetComponent<OBJCanPickUpActorController>().enabled = false;
			// Disabling the table collider stops the table taking another drop once the bowl sits
			// on it.
			m_zhuozi.GetComponent<BoxCollider>().enabled = false;
		}
		else if(obj01.name.Split('_')[0] == "Imageitem08Maoliang" && obj02.name == "OBJempty"||obj01.name.Split('_')[0] == "Imageitem08Maoliang" && obj02.name == "OBJzhuozi")
		{
			this.GetComponent<DaysController>().GameLock();
			obj01.transform.position = new Vector3(0,-3.3f,0);
			DOTween.Sequence().AppendInterval(0.05f).AppendCallback(()=>{
				Debug.Log("dog catoon");
				m_Odog.SetActive(true);
				m_Odog.transform.GetChild(0).gameObject.SetActive(false);
				m_Odog.transform.localScale = new Vector3(1,1,1);
				// The dog is reactivated with its first child hidden and a normal scale, then
				// walks 2 s, eats 1 s, the food empties 1 s and the level is lost.
				m_Odog.transform.DOLocalMove(new Vector3(-1.94f,-2.6f,0), 2, false);
				m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogwalk");
			}).AppendInterval(2.0f).AppendCallback(()=>{
				m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogeat");
			}).AppendInterval(1.0f).AppendCallback(()=>{
				obj01.GetComponent<tk2dSpriteAnimator>().Play("fullToEmpty");
			}).AppendInterval(1.0f).AppendCallback(()=>{
				GameManager.instance.GameLose(38,1);
			}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem39maoliangbag" && obj02.name.Split('_')[0] == "Imageitem53maoliangEmpty")
		{
			Destroy(obj01);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("emptyToFull");
			if(isliefengReady)
			{
				// With the crack already broken the level ends now; otherwise the cat waits for a
				// click.
				catResult();
			}
			else
			{
				ismaoliangReady = true;
			}
		}
		else
		{
			// Any other pairing posts onClicked for the dragged item after 0.05 s.
			DOTween.Sequence().AppendInterval(0.05f).AppendCallback(()=>{
				NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play();
		}

    }
	 

	    void CatClicked(Notification note)
	    {
		// Clicks before the bowl is filled do nothing here.
		if(ismaoliangReady)
		{
			catResult();
		}
	    }

	void catResult()
	{
		this.GetComponent<DaysController>().GameLock();
		// After 1 s the cat is drawn on top (order 9), mirrored and moved down over 1 s; GameClear
		// fires 2.51 s after that, 3.51 s after the call, and input is never unlocked.
		DOTween.Sequence().AppendInterval(1.0f).AppendCallback(()=>{
			m_OCat.GetComponent<tk2dSprite>().SortingOrder = 9;
			m_OCat.transform.localScale = new Vector3(-1, 1, 1);
			m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
			m_OCat.transform.DOLocalMove(new Vector3(0.6148342f,-4.286256f,0), 1, false).SetEase(Ease.OutSine).OnComplete(()=>{
				SoundManager.instance.effect_CatHappy();
				m_OCat.GetComponent<OBJCatController>().cathappymusic();
			});
		}).AppendInterval(2.51f).AppendCallback(()=>{
			GameManager.instance.GameClear();
		}).Play();
	}
}
