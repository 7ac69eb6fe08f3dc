/*
 * Handles one day's puzzle scene by reacting to notifications for item drops, cat clicks and
 * camera scene changes. Dropped items are matched by the part of their name before the first
 * underscore, and drop targets by their exact name. Each outfit item put on Dashu ends the round
 * with its own loss code. The battery works only after the second outfit is on: it lifts Dashu
 * away and brings the cat down, and clicking the cat then plays the girl's moves and clears the
 * day. DOTween sequences set the timing, and DaysController's GameLock and GameUnLock wrap most
 * sequences.
 */
using UnityEngine;
using DG.Tweening;

public class Day19Controller : MonoBehaviour {

	/// <summary>
	/// The default value DashuCloth00 means no outfit has been applied yet; only DashuCloth02 lets
	/// the battery branch run.
	/// </summary>
	private enum DashuState {
		DashuCloth00,
		DashuCloth01,
		DashuCloth02,
		DashuCloth03,
	};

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
	public GameObject m_shizi;
	public GameObject m_maomao;
	public GameObject m_faguang;
	public GameObject m_guangshu;
	public GameObject m_BtnClose;

	private bool isLiefengReady = false;
	private bool isReadyToWin = false;
	private bool isCatReady = false;
	private bool isZhenTouReady = false;

	private DashuState m_dashuState;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this,"onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver(this,"DashuClicked");
		NotificationCenter.DefaultCenter().AddObserver(this,"SceneChange");
	}

	void SceneChange(Notification note)
	{
		Debug.Log("SceneChange");
		if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
		{
			Debug.Log("rightScene");
		}
		else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
		{
			Debug.Log("middleScene");
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	//执行拼图拖拽操作的监听
	void onDragEventHandle(Notification note)
	{
		// selfOBJ is the dragged inventory image and otherOBJ the scene object it was dropped on,
		// as the two log lines below label them.
		GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

		Debug.Log(" the image is :" + obj01.name);
		Debug.Log(" the obj is :" + obj02.name);

		//当拖动组合为衣服以及大叔时
		if(obj01.name.Split('_')[0] == "Imageitem27cloth01" && obj02.name == "OBJdashu")
		{
			// Because only the text before the first underscore is compared, an item named
			// Imageitem27cloth01_1 matches this branch too.
			m_dashuState = DashuState.DashuCloth01;
			Destroy(obj01);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();
			GetComponent<DaysController>().GameLock();

			// The outfit animation starts 0.31 s after the smoke, and the loss fires 0.81 s after
			// the drop; this sequence does not unlock input.
			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					obj02.GetComponent<tk2dSpriteAnimator>().Play("cloth01");
				})
				.AppendInterval(0.5f)
				.AppendCallback(()=>{
					m_BtnClose.SetActive(false);
					GameManager.instance.GameLose( 19 , 3);
					
				}).Play();

		}
		else if(obj01.name.Split('_')[0] == "Imageitem27cloth02" && obj02.name == "OBJdashu")
		{
			// Unlike the other outfits, this one shows the close button and unlocks input after
			// GameLose, and m_dashuState stays DashuCloth02 so a later battery drop can match.
			m_dashuState = DashuState.DashuCloth02;
			Destroy(obj01);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();

			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					m_BtnClose.SetActive(true);
					obj02.GetComponent<tk2dSpriteAnimator>().Play("cloth02");
				})
				.AppendInterval(0.5f)
				.AppendCallback(()=>{
					GameManager.instance.GameLose( 19 , 2);
					GetComponent<DaysController>().GameUnLock();
				}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem27cloth03" && obj02.name == "OBJdashu")
		{
			m_dashuState = DashuState.DashuCloth03;
			Destroy(obj01);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();

			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					obj02.GetComponent<tk2dSpriteAnimator>().Play("cloth03");
				})
				.AppendInterval(0.5f)
				.AppendCallback(()=>{
					m_BtnClose.SetActive(false);
					GameManager.instance.GameLose( 19 , 1);
				}).Play();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem18Dianchi" && obj02.name == "OBJdashu" && m_dashuState == DashuState.DashuCloth02)
		{
			// The whole run takes 0.1 + 0.51 + 2.51 + 2.5 = 5.62 s, so input stays locked until 1
			// s after the cat's 1.5 s descent has ended.
			Destroy(obj01);
			GetComponent<DaysController>().GameLock();

			DOTween.Sequence()
				.AppendInterval(0.1f)
				.AppendCallback(()=>{
					m_faguang.gameObject.SetActive(true);
				})
				.AppendInterval(0.51f)
				.AppendCallback(()=>{
					// The light beam reaches full X scale in 0.5 s while Dashu rises to y = 15
					// over 1.5 s.
					m_guangshu.transform.DOScaleX(1,0.5f);
					m_ODashu.transform.DOMove(new Vector3(-2.388634f,15,0f),1.5f).SetEase(Ease.InSine);
				})
				.AppendInterval(2.51f)
				.AppendCallback(()=>{
					m_OCat.transform.DOMove(new Vector3(-2.388634f,-3f,0f),1.5f).SetEase(Ease.OutSine);
				})
				.AppendInterval(2.5f)
				.AppendCallback(()=>{
					GetComponent<DaysController>().GameUnLock();
				}).Play();
		}
		else
		{
			// Any pair not matched above reposts onClicked with the dragged image's RectTransform
			// after 0.05 s, so the drop is handled as a click on the item.
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback(()=>{
					NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(),"onClicked");
				}).Play();
			
		}
	}

	void catReady()
	{
		m_OCat.transform.position = new Vector3(0,0,0);
		m_OCat.GetComponent<OBJCatController>().play01();
	}

	void CatClicked(Notification note)
	{
		m_OCat.GetComponent<OBJCatController>().catsitdown();
		SoundManager.instance.effect_CatHappy();

		// If the girl is already playing either animation of the win sequence, the click goes no
		// further, so the sequence and GameClear cannot start a second time.
		if(m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDuanZheMaoLiang") ||
			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDun")){
			return;
		}

		GetComponent<DaysController>().GameLock();

		// The girl walks for 2 s and then crouches while moving 0.2 units up in 0.25 s; GameClear
		// follows 3.1 s after the click.
		DOTween.Sequence()
			.AppendInterval(0.1f)
			.AppendCallback(()=>{
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
				m_OActorGirl.transform.DOLocalMove(new Vector3(-3.018744f,-2.573685f,0),2.0f);
			})
			.AppendInterval(2.0f)
			.AppendCallback(()=>{
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
				m_OActorGirl.transform.DOLocalMove(new Vector3(-3.018744f,-2.373685f,0),0.25f);
			})
			.AppendInterval(1f)
			.AppendCallback(()=>{
				GameManager.instance.GameClear();
			}).Play();
	}

}
