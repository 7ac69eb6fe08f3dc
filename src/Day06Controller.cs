/*
 * Runs one level's gameplay from NotificationCenter messages registered in Start. Dropping the
 * arrow image enables the left button and sets isArrowBtnReady, so later middle-scene changes keep
 * it enabled. Dropping the Muban plank on any of the first three guandao objects succeeds only
 * when isGuanDaoReady holds; it then fixes the plank, locks guandao 02 to 04 and enables the cat's
 * collider. Dropping Imageitem07doumaobang on the cat runs a jump sequence. That sequence ends
 * either in the ActorReadyToWin state, when the pillow drop earlier set bflagZhentou, or in
 * GameLose(6,2). Once the cat is ready, clicking it plays the girl's sequence and calls GameClear.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Day06Controller : MonoBehaviour {
	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	public GameObject m_gameCamera;
	/// <summary>
	/// Set only by the Zhentou02 drop; the doumaobang sequence reads it 3.25s after its own drop to
	/// choose between win setup and loss.
	/// </summary>
	private bool bflagZhentou = false;
	public GameObject m_GuanDao01;
	public GameObject m_GuanDao02;
	public GameObject m_GuanDao03;
	public GameObject m_GuanDao04;
	/// <summary>
	/// Set by the arrow drop; SceneChange reads it to keep the left button enabled in the middle
	/// scene.
	/// </summary>
	private bool isArrowBtnReady = false;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver (this, "DashuClicked");
		NotificationCenter.DefaultCenter().AddObserver (this, "SceneChange");
		// The left button starts disabled until the arrow is placed or the camera reaches the
		// right scene.
		GetComponent<DaysController>().setLeftBtnDisable();
	}
	void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		// In the right scene the left button is enabled; in the middle scene it follows
		// isArrowBtnReady; other states leave it unchanged.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) 
		{
			Debug.Log ("rightScene");
			GetComponent<DaysController>().setLeftBtnEnable();
		}
		else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) 
		{
			Debug.Log ("middleScene");
			if(this.isArrowBtnReady)
			{
				GetComponent<DaysController>().setLeftBtnEnable();
			}
			else if(!this.isArrowBtnReady)
			{
				GetComponent<DaysController>().setLeftBtnDisable();
			}
			
		}
		
		
	}
	// Update is called once per frame
	void Update () {
		
	}
	void onDragEventHandle(Notification note)
	{
		// The dragged image and the drop target come from the sender's OBJColliderEventHandle.
		GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + otherOBJ.name);
		
		// Names are matched on the text before the first underscore, so "Imageitem14Arrow_1"
		// counts as the arrow.
		if (selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem14Arrow" && otherOBJ.name == "OBJempty") 
		{
			GetComponent<DaysController>().setLeftBtnEnable();
			// The arrow image is destroyed, so it can be placed only once.
			Destroy(selfOBJ);
			this.isArrowBtnReady = true;
			SoundManager.instance.effect_btnSource ();
		}
		else if ((selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem28Muban" && otherOBJ.name == "OBJguandao01")
		         || (selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem28Muban" && otherOBJ.name == "OBJguandao02")
		         || (selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem28Muban" && otherOBJ.name == "OBJguandao03"))
		{
			

			// The plank is fixed only if the guandao states form the required layout; otherwise it
			// is sent back to the inventory after 0.05s.
			if(this.isGuanDaoReady())
			{
				Debug.Log("即将过关");
				selfOBJ.transform.position = new Vector3 (0.6438785f, 6.215473f, 2);
				selfOBJ.transform.localScale = new Vector3 (1,1,1);
				selfOBJ.GetComponent<tk2dSprite>().SortingOrder = 1;
				// The plank becomes fixed scenery: its OBJCanPickUpActorController is destroyed
				// and its collider disabled.
				Destroy(selfOBJ.GetComponent<OBJCanPickUpActorController>());
				// Locking guandao 02 to 04 freezes the layout that isGuanDaoReady approved.
				m_GuanDao02.GetComponent<OBJguandaoController>().isLocked = true;
				m_GuanDao03.GetComponent<OBJguandaoController>().isLocked = true;
				m_GuanDao04.GetComponent<OBJguandaoController>().isLocked = true;
				// From here on the cat can receive drops and clicks, which the doumaobang and
				// CatClicked paths depend on.
				m_OCat.GetComponent<BoxCollider> ().enabled = true;
				m_GuanDao01.GetComponent<BoxCollider> ().enabled = false;
				selfOBJ.GetComponent<BoxCollider> ().enabled = false;
			}
			else if (!this.isGuanDaoReady ()) 
			{
				
				DOTween.Sequence ()
					.AppendInterval (0.05f)
					.AppendCallback (() => {
					
					NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent<RectTransform> (), "onClicked");
				}).Play();
				return;
			}

		
		}
		else if(selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem07doumaobang" && otherOBJ.name == "OBJCat")
		{
			Destroy(selfOBJ);
			Debug.Log("Ready to win");
			m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
			m_OCat.transform.localScale = new Vector3(-0.9f,0.9f,0.9f);
			m_OCat.transform.DOLocalMove(new Vector3(1.49f, 4.13f, 0.02f), 1.75f);
			// Input stays locked until the win setup unlocks it; the loss path ends in GameLose
			// instead.
			GetComponent<DaysController>().GameLock();
			DOTween.Sequence()
				.AppendInterval(2.5f)
				.AppendCallback (() => {
				
				// After 2.5s the cat is placed at x 3.445816 and slides down over 0.75s to (3.38,
				// -1.11), the spot where the pillow is placed.
				m_OCat.transform.localPosition = new Vector3(3.445816f,1.937772f,0.02f);
				m_OCat.transform.localScale = new Vector3(-0.9f,0.9f,0.9f);
				m_OCat.transform.DOLocalMove(new Vector3(3.38f, -1.11f, 0.02f), 0.75f);
			})
				.AppendInterval(0.75f)
				.AppendCallback (() => {
				
				// The pillow must have been dropped before this callback, about 3.25s after the
				// doumaobang drop.
				if(bflagZhentou)
				{
					m_OCat.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
					m_OCat.GetComponent<BoxCollider>().enabled = true;
					m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
					// ActorReadyToWin is the only state in which CatClicked starts the win
					// sequence.
					m_OCat.GetComponent<OBJCatController>().mGameActorsState = OBJCatController.GameActorsState.ActorReadyToWin;
					GetComponent<DaysController>().GameUnLock();
				}
				else
				{
					m_OCat.GetComponent<OBJCatController>().catFailGuizi();
					// The cat's first child object is shown before GameLose(6,2) runs one second
					// later.
					m_OCat.transform.GetChild(0).gameObject.SetActive(true);
					DOTween.Sequence()
						.AppendInterval(1.0f)
						.AppendCallback (() => {
						
						GameManager.instance.GameLose(6,2);
					}).Play();
				}

				
				
			}).Play();
		}
		else if(selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem05Zhentou02" && otherOBJ.name == "OBJempty02")
		{
			// Pillow drop: disabling both colliders stops a repeat drop, and the pillow moves in
			// 0.05s to (3.38, -1.21), 0.1 below the cat's landing point.
			selfOBJ.GetComponent<tk2dSprite>().SortingOrder = 1;
			selfOBJ.GetComponent<BoxCollider>().enabled = false;
			otherOBJ.GetComponent<BoxCollider>().enabled = false;
			selfOBJ.transform.DOLocalMove (new Vector3(3.38f, -1.21f, 2), 0.05f);
			bflagZhentou = true;
		}
		else
		{
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback (() => {
				
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play();
		}
		
		
	}
	
	
	void CatClicked(Notification note)
	{
		// Clicks do nothing unless the cat is in ActorReadyToWin.
		if (m_OCat.GetComponent<OBJCatController> ().mGameActorsState == OBJCatController.GameActorsState.ActorReadyToWin) 
		{
			m_OCat.GetComponent<OBJCatController>().catsitdown();
			m_OCat.GetComponent<AudioSource>().Play();
			GetComponent<DaysController>().GameLock();
			// Timeline from the click: the girl walks for 2s, switches to girlDun and turns, then
			// GameClear about 3.01s after the click.
			DOTween.Sequence()
				.AppendInterval(0.01f)
				.AppendCallback (() => {
				
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
				m_OActorGirl.transform.DOLocalMove(new Vector3(1f, -1f, 0), 2);
			})
				.AppendInterval(2f)
				.AppendCallback (() => {
				
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
				m_OActorGirl.transform.DOLocalMove(new Vector3(2.829531f,-1.349261f,2f), 0.25f);
				m_OActorGirl.transform.localScale = new Vector3(-1,1,1);
			})
				.AppendInterval(1f)
				.AppendCallback (() => {
				GameManager.instance.GameClear();
			}).Play();
		}
	}
	
	void DashuClicked(Notification note)
	{
		Debug.Log ("DashuClicked");
		note.sender.GetComponent<OBJdashuController> ().playShow ();
		// The observer is removed on the first click, so only one GameLose(6,1) is scheduled, 2.5s
		// later.
		NotificationCenter.DefaultCenter().RemoveObserver(this, "DashuClicked");
		GetComponent<DaysController>().GameLock();
		DOTween.Sequence ()
			.AppendInterval (2.5f)
			.AppendCallback (() => {
			
			GameManager.instance.GameLose(6,1);
		}).Play();
	}
	/// <summary>
	/// The layout is ready when guandao 02 and 03 are both in guandao_04 and guandao 04 is in
	/// guandao_02 or guandao_04; guandao 01's state is not checked.
	/// </summary>
	private bool isGuanDaoReady()
	{
		if(m_GuanDao02.GetComponent<OBJguandaoController>().mGuanDaoState == OBJguandaoController.GuanDaoState.guandao_04 
		   && m_GuanDao03.GetComponent<OBJguandaoController>().mGuanDaoState == OBJguandaoController.GuanDaoState.guandao_04
		   && (m_GuanDao04.GetComponent<OBJguandaoController>().mGuanDaoState == OBJguandaoController.GuanDaoState.guandao_02
		    || m_GuanDao04.GetComponent<OBJguandaoController>().mGuanDaoState == OBJguandaoController.GuanDaoState.guandao_04))
		{
			return true;
		}
		return false;
	}
}
