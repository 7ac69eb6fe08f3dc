/*
 * Runs the main menu. It slides groups of layers 8 world units left or right with one-second
 * relative DOTween moves. mPanelState tracks which chapter panel is showing, and the buttons
 * either load other scenes or activate overlay layers. Each slide turns blockLayer on and turns it
 * off in the OnComplete of one of its tweens. All the tweens share the same duration, so the block
 * lasts the whole slide. Start refreshes the achievement badge, plays music or pre-slides
 * depending on GameManager's scene type, and requests ads.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MenuSceneController : MonoBehaviour {

	public enum PanelState
	{
		State01,
		State02,
		State03

	};


	public GameObject MainLayer;
	public GameObject SelectLayer;
	public GameObject HelpLayer;
	public GameObject SettingLayer;
	public GameObject AchievementLayer;
	public GameObject ShopLayer;
	public GameObject lapsLayer;
	public GameObject imgDoumaobang;
	public GameObject PanelButtonChapter01;

	public GameObject PanelButtonChapter02;

	public GameObject PanelButtonChapter03;

	public GameObject ImageRedPoint;




	public GameObject TextAchievementNum;
	public GameObject blockLayer;

	public GameObject m_ActorChongwu;

	public GameObject mTipsLayer;


	public PanelState mPanelState;

	/// <summary>
	/// Pairs with unlockMenu, which runs in a tween's OnComplete; blockLayer stays active until
	/// that unlock runs.
	/// </summary>
	void lockMenu()
	{
		blockLayer.SetActive(true);
	}

	void unlockMenu()
	{
		blockLayer.SetActive(false);
	}


	// Use this for initialization
	void Start () {


		// 更新小红点
		ImageRedPoint.GetComponent<btnAchievementRedPointController>().updateRedPoint();

		// 成就点数字
		TextAchievementNum.GetComponent<lblAchievementNumController>().updateAchievementNum();

		// For scenetype02 the menu opens already sliding left, doing the same moves as the start
		// button but without its sound or scene-type change.
		if(GameManager.instance.m_sceneType == GameManager.SceneType.scenetype01)
		{
			SoundManager.instance.bmgSourcePlay();
		}
		else if (GameManager.instance.m_sceneType == GameManager.SceneType.scenetype02)
		{
		
			PanelButtonChapter03.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
			moveToLeft();
		}

		// Every scene load begins in State01, whatever value the inspector holds.
		mPanelState = PanelState.State01;



		adController.instance.request_banner();

		adController.instance.request_loadAD();

		adController.instance.request_hide_InfeedAd();

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Moves MainLayer, SelectLayer and AchievementLayer left. For example, a layer at x = 0
	/// reaches x = -8 after 1 s. PanelButtonChapter03 is not moved here, so callers slide it
	/// themselves when it should follow.
	/// </summary>
	void moveToLeft()
	{
		MainLayer.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
		SelectLayer.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();

		lockMenu();

		AchievementLayer.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
                                                                                              {
			unlockMenu();
		}
		);
	}

	/// <summary>
	/// Mirror of moveToLeft: the same three layers move +8, which undoes one left slide.
	/// </summary>
	void moveToRight()
	{
		MainLayer.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();
		SelectLayer.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();

		lockMenu();

		AchievementLayer.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
		                                                                                          {
			unlockMenu();
		}
		);
	
	}

	/// <summary>
	/// Records scenetype01 before sliding, then moves the chapter 3 panel along with the main
	/// layers.
	/// </summary>
	public void btnStartCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();


		GameManager.instance.m_sceneType = GameManager.SceneType.scenetype01;
		// 向左移动
		PanelButtonChapter03.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
		moveToLeft ();

	}

	public void btnBiliBiliStartCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();

		btnStartCallback ();

	}

	/// <summary>
	/// Same slide as btnStartCallback but without the button sound.
	/// </summary>
	public void callback_BiliBiliBtnStart()
	{
		GameManager.instance.m_sceneType = GameManager.SceneType.scenetype01;
		// 向左移动
		PanelButtonChapter03.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
		moveToLeft ();
	}

	/// <summary>
	/// Slides the chapter 1 and chapter 3 panels and m_ActorChongwu left and enters State02.
	/// btnTopCallback's State02 branch reverses exactly these moves.
	/// </summary>
	public void chapter1Clicked()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		PanelButtonChapter01.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
		
		lockMenu();
		
		PanelButtonChapter03.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
		                                                                                               {
			unlockMenu();
		}
		);

		mPanelState = PanelState.State02;


		m_ActorChongwu.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();

	}

	public void chapter2Clicked()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		succ_chapter2Clicked ();

	}


	public void chapter3Clicked()
	{
	}

	/// <summary>
	/// Chapter 2 version of chapter1Clicked: it moves PanelButtonChapter02 instead and enters
	/// State03. It can be called directly to skip the sound.
	/// </summary>
	public void succ_chapter2Clicked()
	{
		PanelButtonChapter02.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
		
		lockMenu();
		
		PanelButtonChapter03.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
		{
			unlockMenu();
		}
		);

		mPanelState = PanelState.State03;


		m_ActorChongwu.transform.DOMove (new Vector3 (-8, 0, 0), 1.0f).SetRelative ();
	}



	// 帮助
	public void btnHelpCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource();

		SceneManager.LoadScene ("00_TheHelpSceneSpine");
		
	}

	/// <summary>
	/// The back action depends on mPanelState. State02 and State03 undo their chapter slide and
	/// return to State01. State01 slides the main layers and chapter 3 panel right, undoing the
	/// start button's slide.
	/// </summary>
	public void btnTopCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource();

		if (mPanelState == PanelState.State02) {

			PanelButtonChapter01.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();
			
			lockMenu();
			
			PanelButtonChapter03.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
			                                                                                               {
				unlockMenu();
			}
			);

			mPanelState = PanelState.State01;


			m_ActorChongwu.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();

		} else if (mPanelState == PanelState.State03) {

			PanelButtonChapter02.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();
			
			lockMenu();
			
			PanelButtonChapter03.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ().OnComplete(() =>
			                                                                                               {
				unlockMenu();
			}
			);

			mPanelState = PanelState.State01;


			m_ActorChongwu.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();
			
		} else if (mPanelState == PanelState.State01) {

			// Together with moveToRight this offsets the -8 moves made by btnStartCallback.
			PanelButtonChapter03.transform.DOMove (new Vector3 (8, 0, 0), 1.0f).SetRelative ();
			
			moveToRight ();
		}


	}

	/// <summary>
	/// A right slide from the main layout brings AchievementLayer into view, since the three layers
	/// move together.
	/// </summary>
	public void btnAchievementCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		// 向右移动
		moveToRight ();
		
	}


	// 成就——返回
	public void btnAchieveMentTopCallback()
	{

		// 向左移动
		moveToLeft ();

		// 播放音效
		SoundManager.instance.effect_btnSource ();

		// Refreshed on return so the badge reflects anything changed while the achievements were
		// shown.
		ImageRedPoint.GetComponent<btnAchievementRedPointController>().updateRedPoint();
	}

	// 动画播放
	public void btnDonghuaCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();

		SceneManager.LoadScene ("00_TheManhuaScene");
		
	}

	// 继续
	public void btnEndSceneCallback()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		SceneManager.LoadScene ("03_EndScene");
		
	}


	/// <summary>
	/// Only activates the overlay; hiding it is left to the overlay's own back button.
	/// </summary>
	public void Callback_btnSetting()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();

		SettingLayer.gameObject.SetActive (true);
	}

	public void Callback_btnShop()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		ShopLayer.gameObject.SetActive (true);

	}


	public void Callback_btnAbout()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		SceneManager.LoadScene ("00_TheAboutUsScene");
	}

	
}
