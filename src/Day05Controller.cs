/*
 * Runs one level's gameplay by reacting to NotificationCenter messages that Start subscribes this
 * component to. Scene changes toggle the left arrow button. Drops of inventory images onto scene
 * objects start DOTween sequences. A Dashu click ends in a loss. Every handler drives the
 * DaysController on the same GameObject to enable or disable the left button and to lock or unlock
 * input. Dropping Imageitem11Zhituan on OBJempty puts the girl into the Pazhezhao state, and only
 * in that state does dropping Imageitem12book on the girl lead to GameClear.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Day05Controller : MonoBehaviour {
	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	/// <summary>
	/// Read only by SceneChange, where it decides whether the left button is enabled in the middle
	/// scene; it starts false.
	/// </summary>
	private bool isArrowBtnReady = false;
	// Use this for initialization
	void Start () {
		// Each name passed to AddObserver matches a handler method below that receives the posted
		// Notification; the left button starts disabled.
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle"); 
		GetComponent<DaysController>().setLeftBtnDisable();
		NotificationCenter.DefaultCenter().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter().AddObserver (this, "DashuClicked");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		// The sender must carry a gameCameraController. In the right scene the left button is
		// enabled; in the middle scene it follows isArrowBtnReady; any other state leaves it as it
		// is.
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
	void onDragEventHandle(Notification note)
	{
		// The sender's OBJColliderEventHandle supplies the dragged image as selfOBJ and the object
		// it was dropped on as otherOBJ.
		GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + selfOBJ.name);
		Debug.Log (" the obj is :" + otherOBJ.name);
		// Input is locked before any branch runs; the Zhituan branch unlocks it at the end of its
		// sequence.
		GetComponent<DaysController>().GameLock();
		// Only the part of the name before the first underscore is compared, so
		// "Imageitem11Zhituan_3" matches; a name with no underscore is compared whole.
		if (selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem11Zhituan" && otherOBJ.name == "OBJempty") 
		{
			DOTween.Sequence ()
				.AppendInterval (0.05f)
				.AppendCallback (() => {
				
				Debug.Log("猫咪可以移动到对应的位置了");
				m_OCat.transform.position = new Vector3 (-0.35f,-1.07f,2f);
				m_OCat.GetComponent<OBJCatController>().cathand();
				selfOBJ.transform.position = new Vector3 (-0.35f, -1.75f, 2f);
				// Random final z angle between 90 and 180 degrees, so the item lands at a
				// different tilt each time.
				float endValue = UnityEngine.Random.Range(90f, 180f);
				// Two tween pairs run 0.1s each, starting 0.48s and 0.7s after this callback, so
				// the animation finishes 0.8s after it.
				DOTween.To(()=> selfOBJ.transform.position, x => selfOBJ.transform.position = x, new Vector3 (-0.35f, -1.75f, 2f), 0.1f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.OutSine).SetDelay(0.48f);
				DOTween.To(()=> selfOBJ.transform.rotation, x => selfOBJ.transform.rotation = x, new Vector3 (0,0,90f), 0.1f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutSine).SetDelay(0.48f);
				DOTween.To(()=> selfOBJ.transform.position, x => selfOBJ.transform.position = x, new Vector3 (-0.35f, -1.95f, 2f), 0.1f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.OutSine).SetDelay(0.7f);
				DOTween.To(()=> selfOBJ.transform.rotation, x => selfOBJ.transform.rotation = x, new Vector3 (0,0,endValue), 0.1f).SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutSine).SetDelay(0.7f);

			})
				.AppendInterval(0.8f)
				.AppendCallback (() => {
				
				m_OCat.GetComponent<OBJCatController>().catzhayanjing();
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
				// This state is the precondition checked by the book branch below.
				m_OActorGirl.GetComponent<OBJGirlController>().mGameActorsState = OBJGirlController.GameActorsState.Pazhezhao;
				GetComponent<DaysController>().GameUnLock();
			}).Play();
			
		}
		else if(selfOBJ.name.Split (new char[]{ '_' }) [0] == "Imageitem12book" && otherOBJ.name == "OBJActorGirl")
		{
			// Without Pazhezhao the book falls through to the same return-to-inventory path as an
			// unmatched drop.
			if(m_OActorGirl.GetComponent<OBJGirlController>().mGameActorsState == OBJGirlController.GameActorsState.Pazhezhao)
			{
				Debug.Log ("books");
				m_OActorGirl.transform.position = new Vector3(-2.874224f, 0.8622674f, 2);
				m_OActorGirl.GetComponent<OBJGirlController>().girlReadBook();
				// The destroy is delayed by 0.05s rather than immediate.
				Destroy(selfOBJ,0.05f);
				m_OCat.GetComponent<OBJCatController>().catzhayanjing();
				// Timeline from the drop: jump at 2s, sit and sound at 3s, GameClear at 5s.
				DOTween.Sequence()
					.AppendInterval(2.0f)
					.AppendCallback (() => {
					
					m_OCat.GetComponent<OBJCatController>().catJump02();
					m_OCat.transform.DOLocalMove(new Vector3(-1.108862f, 1.003258f, 2f),1f); 
					m_OCat.transform.localScale = new Vector3(-1,1,1);
					m_OCat.GetComponent<tk2dSprite>().SortingOrder = 2;
				})
					.AppendInterval(1.0f)
					.AppendCallback (() => {
					
					m_OCat.GetComponent<OBJCatController>().catsitdown();
					m_OCat.GetComponent<AudioSource>().Play();
					// Four 0.1s yoyo loops after a 0.1s delay make the cat bounce for about 0.5s
					// and end back at its start.
					DOTween.To(()=> m_OCat.transform.position, x => m_OCat.transform.position = x, new Vector3(-1,1.003258f,2), 0.1f).SetLoops(4,LoopType.Yoyo).SetEase(Ease.OutSine).SetDelay(0.1f);
				})
					.AppendInterval(2.0f)
					.AppendCallback (() => {

					GameManager.instance.GameClear();
				}).Play();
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
		else
		{
			// Any drop that matches no rule posts "onClicked" with the image's RectTransform as
			// sender after 0.05s.
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback (() => {
				
				NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
			}).Play();
		}

		
	}
	
	
	void CatClicked(Notification note)
	{
		
	}
	void DashuClicked(Notification note)
	{
		GetComponent<DaysController>().GameLock();
		Debug.Log ("DashuClicked");
		// The observer is removed right after the first click, so later clicks cannot queue
		// another loss; GameLose(5,1) runs 2.5s later.
		note.sender.GetComponent<OBJdashuController> ().playIceShow ();
		NotificationCenter.DefaultCenter().RemoveObserver(this, "DashuClicked");
		DOTween.Sequence ()
			.AppendInterval (2.5f)
			.AppendCallback (() => {
			
			GameManager.instance.GameLose(5,1);
		}).Play();
	}
}
