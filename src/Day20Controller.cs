/*
 * Runs another day's scene through notifications for item drops, clicks on the cat, the hat and a
 * cabinet, and camera scene changes. Both navigation buttons start disabled. The left button turns
 * on only after the arrow item has been dropped, which SceneChange checks through isArrowBtnReady.
 * Drops on the hat start ChangeAnimaController animations and, through the fur item, make the
 * arrow usable. Outfit drops on Dashu end the round with a loss, while the wand makes Dashu vanish
 * and leaves the hat holding the cat. Clicking the cat wins the day after a one-second pause.
 */
using UnityEngine;
using DG.Tweening;

public class Day20Controller : MonoBehaviour {


	/// <summary>
	/// DashuCloth01 is the default value, so the vanish check in the drag handler holds from the
	/// start until the wand is used.
	/// </summary>
	private enum DashuState {
		DashuCloth01,
		DashuCloth02,
		DashuCloth03,
		DashuXiaoshi,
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

	public GameObject m_maozi00;
	public GameObject m_maozi01;
	public GameObject m_Oshizi;
	public GameObject m_ChangeAnima;

	public GameObject m_arrow;

	public GameObject m_xiannvbang;
	public GameObject m_guizi03;

	float changetime = 0.36f;//推算出来的秒数

	private bool bFlagHatReady = false;

	private bool isArrowBtnReady = false;

	private DashuState m_dashuState;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this,"onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver(this,"MaoziClicked");
		NotificationCenter.DefaultCenter().AddObserver(this,"SceneChange");
		NotificationCenter.DefaultCenter().AddObserver(this,"onOBJGuizi03Clicked");

		// Both arrow buttons start disabled; SceneChange and the arrow drop turn them back on.
		GetComponent<DaysController>().setLeftBtnDisable();
		GetComponent<DaysController>().setRightBtnDisable();

		// The hat and the wand stay unclickable until a drop or the cabinet handler enables their
		// colliders.
		m_maozi00.GetComponent<BoxCollider>().enabled = false;
		m_xiannvbang.GetComponent<BoxCollider>().enabled = false;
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
			// In the middle scene the right button is always off and the left one follows
			// isArrowBtnReady; in the left scene the right button is turned on.
			GetComponent<DaysController>().setRightBtnDisable();
			if(isArrowBtnReady){
				GetComponent<DaysController>().setLeftBtnEnable();
			}else if(!isArrowBtnReady){
				GetComponent<DaysController>().setLeftBtnDisable();
			}
		}
		else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
		{
			Debug.Log("leftScene");
			GetComponent<DaysController>().setRightBtnEnable();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	//执行拼图拖拽操作的监听
	void onDragEventHandle(Notification note)
	{
		GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

		Debug.Log(" the image is :" + obj01.name);
		Debug.Log(" the obj is :" + obj02.name);

		//拖拽停点
		if(m_dashuState != DashuState.DashuXiaoshi){
			// Every drop disables the hat collider until Dashu has vanished, so only the fur and
			// wand branches below leave it clickable.
			m_maozi00.GetComponent<BoxCollider>().enabled = false;
		}
		if(obj01.name.Split('_')[0] == "Imageitem22gutou" && obj02.name == "OBJmaozi01")
		{
			Destroy(obj01);

			// The bone and necklace drops lock input and start a ChangeAnimaController animation;
			// neither branch unlocks input.
			GetComponent<DaysController>().GameLock();
			m_ChangeAnima.GetComponent<ChangeAnimaController>().playDog();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem14Arrow" && obj02.name == "OBJempty")
		{
			// Closes the hat, turns on the left button and sets isArrowBtnReady, so later visits
			// to the middle scene keep that button on.
			m_maozi00.GetComponent<BoxCollider>().enabled = false;
			m_maozi00.GetComponent<OBJmaoziController>().maozigaizhumao();
			GetComponent<DaysController>().setLeftBtnEnable();
			Destroy(obj01);
			isArrowBtnReady = true;
			SoundManager.instance.effect_btnSource();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem23xianglian" && obj02.name == "OBJmaozi01")
		{
			Destroy(obj01);
			GetComponent<DaysController>().GameLock();
			m_ChangeAnima.GetComponent<ChangeAnimaController>().playShizi();
		}
		else if(obj01.name.Split('_')[0] == "Imageitem24maomao" && obj02.name == "OBJmaozi01")
		{
			Destroy(obj01);
			// The smoke shows for 0.3 s, and then the arrow's collider is enabled, the smoke is
			// hidden and input is unlocked.
			m_maozi00.GetComponent<BoxCollider>().enabled = true;
			bFlagHatReady = true;
			m_ChangeAnima.GetComponent<ChangeAnimaController>().m_smoke.gameObject.SetActive(true);
			m_ChangeAnima.GetComponent<ChangeAnimaController>().m_smoke.GetComponent<tk2dSpriteAnimator>().Play("shiziSmoke");
			GetComponent<DaysController>().GameLock();
			DOTween.Sequence()
				.AppendInterval(0.3f)
				.AppendCallback(()=>{
					m_arrow.GetComponent<BoxCollider>().enabled = true;
					m_ChangeAnima.GetComponent<ChangeAnimaController>().m_smoke.gameObject.SetActive(false);
					GetComponent<DaysController>().GameUnLock();
				})
				.Play();
		}else if(obj01.name.Split('_')[0] == "Imageitem27cloth02" && obj02.name == "OBJdashu")
		{
			// Both hats are hidden, and GameLose(20, 1) fires 0.31 + 1.51 = 1.82 s after the drop
			// while input stays locked.
			m_dashuState = DashuState.DashuCloth02;
			Destroy(obj01);
			m_maozi00.SetActive(false);
			m_maozi01.SetActive(false);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();
			GetComponent<DaysController>().GameLock();
			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					obj02.GetComponent<tk2dSpriteAnimator>().Play("newcloth02");
				})
				.AppendInterval(1.51f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 20-1");
					GameManager.instance.GameLose( 20 , 1);
				}).Play();

		}
		else if(obj01.name.Split('_')[0] == "Imageitem27cloth03" && obj02.name == "OBJdashu")
		{
			// Same steps and timing as the second outfit, with loss code 2.
			m_dashuState = DashuState.DashuCloth03;
			Destroy(obj01);
			m_maozi00.SetActive(false);
			m_maozi01.SetActive(false);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();
			GetComponent<DaysController>().GameLock();
			
			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					obj02.GetComponent<tk2dSpriteAnimator>().Play("newcloth03");
				})
				.AppendInterval(1.51f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 20-2");
					GameManager.instance.GameLose( 20 , 2);
				}).Play();

		}
		else if(obj01.name.Split('_')[0] == "Imageitem41xiannvbang" && obj02.name == "OBJdashu")
		{
			// Setting DashuXiaoshi stops later drops from disabling the hat collider. The hat
			// bounces into place over 1.5 s and Dashu is deactivated at 0.31 s. At 1.82 s the hat
			// takes the cat as its contained item and becomes clickable.
			m_dashuState = DashuState.DashuXiaoshi;
			Destroy(obj01);
			m_maozi00.SetActive(true);
			m_maozi01.SetActive(false);
			obj02.GetComponent<tk2dSpriteAnimator>().Play("smoke");
			SoundManager.instance.effect_catsmoke();
			m_maozi00.transform.DOLocalMove(new Vector3(-2.719654f,-3.36f,2),1.5f).SetEase(Ease.OutBounce);
			GetComponent<DaysController>().GameLock();
			DOTween.Sequence()
				.AppendInterval(0.31f)
				.AppendCallback(()=>{
					obj02.SetActive(false);
				})
				.AppendInterval(1.51f)
				.AppendCallback(()=>{
					GetComponent<DaysController>().GameUnLock();
					m_maozi00.GetComponent<OBJmaoziController>().itemContained = m_OCat;
					m_maozi00.GetComponent<BoxCollider>().enabled = true;
				}).Play();
		}
		else
		{
			// An unmatched pair reposts onClicked with the dragged image's RectTransform after
			// 0.05 s, so the drop is handled as a click on the item.
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback(()=>{
					NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(),"onClicked");
				}).Play();

		}
	}

	//点击效果
	void onOBJGuizi03Clicked (Notification note)
	{
		// The wand's collider follows the cabinet state read at this moment: off for guizi_Opend,
		// on for guizi_Closed. Any other state leaves it unchanged.
		if(m_guizi03.GetComponent<OBJguizi02Controller>().mGuiziState == OBJguizi02Controller.GuiziState.guizi_Opend){
			// Returns early when m_xiannvbang is null; under Unity's equality this also covers a
			// destroyed object.
			if(m_xiannvbang == null){
				return;
			}
			m_xiannvbang.GetComponent<BoxCollider>().enabled = false;
		}else if(m_guizi03.GetComponent<OBJguizi02Controller>().mGuiziState == OBJguizi02Controller.GuiziState.guizi_Closed){
			if(m_xiannvbang == null){
				return;
			}
			m_xiannvbang.GetComponent<BoxCollider>().enabled = true;
		}
	}

	void CatClicked(Notification note)
	{
		// Any cat click wins; no precondition is checked here.
		WinGame();
	}

	void MaoziClicked(Notification note)
	{
		Debug.Log(note.sender.name);
		if(bFlagHatReady){
		}
	}


	void WinGame()
	{
		// Input stays locked through the 1 s wait before GameClear.
		m_OCat.GetComponent<OBJCatController>().catsitdown();
		GetComponent<DaysController>().GameLock();
		DOTween.Sequence()
			.AppendInterval(1f)
			.AppendCallback(()=>{
				GameManager.instance.GameClear();
			})
			.Play();
	}
}
