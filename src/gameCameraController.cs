/*
 * Drives the in-game camera and the overlay layers around it. It slides between three scenes
 * placed side by side, shows the lose, clear, tip, pause, question and loading layers, and toggles
 * an input block. Scene position comes only from the camera's x, and moves are fixed 14.4-unit
 * steps, with the arrow buttons refreshed after each one. Several actions are delayed with DOTween
 * sequences, and results go out through NotificationCenter, such as SceneChange after each move.
 * The loading layer follows the two notifications this object subscribes to in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using LitJson;
using System.IO.Compression;
using AssetBundles;
using ma;
public class gameCameraController : MonoBehaviour {
	//camera位置根據場景來判斷目前所在場景

	public GameObject m_OgameLoseLayer;
	public GameObject m_OgameClearLayer;
	public GameObject m_OtipLayer;
	public GameObject m_OquestionLayer;
	public GameObject m_OpauseLayer;

	public GameObject m_btnArrowleft;
	public GameObject m_btnArrowright;
    public GameObject m_btnPause;
    public GameObject m_btnQuestion;
    public GameObject m_OBJBlock;
    public GameObject m_skipLayer;
    public GameObject m_imgWindow;
    public GameObject m_loadingLayer;


    /// <summary>
    /// Current scene, recomputed by whichScene from the camera's x.
    /// </summary>
    public SceneState m_sceneState;
	public enum SceneState{
		leftScene,
		middleScene,
		rightScene
	};

	void Start () {
		// Subscribes under names that match the two loading methods at the end of the class.
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowLoading");
		NotificationCenter.DefaultCenter().AddObserver(this, "HideLoading");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//台詞
	public void setTipText(string c_text){
		//設定提示語
		m_OtipLayer.GetComponent<tipsLayerController>().setTipsText(c_text);
    }

	public void setSkipTipsText(string c_text){
		m_skipLayer.GetComponent<skipLayer>().setTipsText(c_text);
    }

	public void whichScene(){

		// Exact comparison: x of 0 is the middle, any positive x the right and any negative x the
		// left; one move right from 0 gives x 14.4 and rightScene.
		if(transform.position.x == 0){
			m_sceneState = SceneState.middleScene;

		}else if(transform.position.x > 0){
			m_sceneState = SceneState.rightScene;

		}else{
			//假如不是上面兩張，那就一定是leftScene.
			m_sceneState = SceneState.leftScene;

		}
	}
	//移動攝影機
	public void moveToRightScene(){
		// Relative 14.4-unit move over 0.5 s; stateChecked hides both arrows at once, so no second
		// move can start while this one runs.
		transform.DOMove(new Vector2(14.4f,0),0.5f).SetRelative();//把camera、sceneSwitchButton都移動相對於自己的位置
        SoundManager.instance.effect_btnSource();
        stateChecked();
    }

    public void moveToLeftScene()
    {
		transform.DOMove(new Vector2(-14.4f, 0), 0.5f).SetRelative();//把camera、sceneSwitchButton都移動相對於自己的位置
        SoundManager.instance.effect_btnSource();
        stateChecked();
    }
    //repaint state button
	//重新定義按鈕按下後的顯示情況
    public void stateChecked()
    {
        m_btnArrowleft.SetActive(false);
        m_btnArrowright.SetActive(false);

        // Waits 0.5 s, the length of the move tween, so whichScene reads the final position; at
        // the right edge only the left arrow returns, and at the left edge only the right one.
        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            whichScene();
            if (m_sceneState == SceneState.middleScene)
            {
                m_btnArrowleft.SetActive(true);
                m_btnArrowright.SetActive(true);
            }
            else if (m_sceneState == SceneState.rightScene)
            {
                m_btnArrowleft.SetActive(true);
                m_btnArrowright.SetActive(false);
            }
            else if (m_sceneState == SceneState.leftScene)
            {
                m_btnArrowleft.SetActive(false);
                m_btnArrowright.SetActive(true);
            }
            // Posted with this controller as sender after every move, once the arrows are updated.
            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<gameCameraController>(), "SceneChange");
        }).Play();

    }

	public void postMessage(){
		NotificationCenter.DefaultCenter().PostNotification(this, "printShow");
    }

	//when user lose this game
	public void GameLose(){
        m_OgameLoseLayer.SetActive(true);

    }
    public void GameLose(int level, int story)
    {
        m_OgameLoseLayer.SetActive(true);
        // The stage and replay buttons stay hidden for the first 0.5 s of the lose layer and are
        // then shown; level and story are not used here.
        m_OgameLoseLayer.transform.Find("scene/btnStage").gameObject.SetActive(false);
        m_OgameLoseLayer.transform.Find("scene/btnReplay").gameObject.SetActive(false);

        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            m_OgameLoseLayer.transform.Find("scene/btnStage").gameObject.SetActive(true);
            m_OgameLoseLayer.transform.Find("scene/btnReplay").gameObject.SetActive(true);
        }).Play();
    }

  
    // IMG layer
	public void configImgWindow(int index){
        m_imgWindow.GetComponent<configImgWindowController>().config(index);
    }


    //when user win this game
    public void GameClear()
    {
        m_OgameClearLayer.SetActive(true);

        // Same 0.5 s delay as the lose layer, here for all three buttons.
        m_OgameClearLayer.transform.Find("scene/btnStage").gameObject.SetActive(false);
        m_OgameClearLayer.transform.Find("scene/btnReplay").gameObject.SetActive(false);
        m_OgameClearLayer.transform.Find("scene/btnNext").gameObject.SetActive(false);

        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            m_OgameClearLayer.transform.Find("scene/btnStage").gameObject.SetActive(true);
            m_OgameClearLayer.transform.Find("scene/btnReplay").gameObject.SetActive(true);
            m_OgameClearLayer.transform.Find("scene/btnNext").gameObject.SetActive(true);
        }).Play();

    }

    // The clear layer's Next: on to the next level's intro card, as the skip does; levels 20 and 40 end a chapter.
    public void callback_btnNext()
    {
        // Levels 20 and 40 go back to the menu with scenetype02; any other level is raised by one,
        // for example 5 becomes 6, and the intro scene is loaded.
        if (GameManager.instance.m_selectedLevel == 20 || GameManager.instance.m_selectedLevel == 40)
        {
            GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
            GameManager.instance.GoBackToMenu();
        }
        else
        {
            GameManager.instance.m_selectedLevel++;
            SceneManager.LoadScene("01_WhichDayStartScene");
        }
    }

	/***************************************************************
	 * tips layer, pause layer, question layer controler function
	 ***************************************************************/
	public void callback_btnTipsLayer_true(){
		m_OtipLayer.SetActive (true);
    }
    //hide tips
    public void callback_btnTipsLayer_false(){
    }


    public void callback_btnPauseLayer_true(){
        m_OpauseLayer.gameObject.SetActive (true);

        // Opening the pause layer also asks adController for an in-feed ad.
        adController.instance.request_InfeedAd ();
    }

    public void callback_btnPauseLayer_false(){
    }
        
	//top notice button event
	public void callback_btnQuestionLayer_true(){
        //優先使用剩餘的提示次數，沒有時才看廣告
        int noticeLeft = DataManager.instance.getNoticeLeftNum();
        // With one or more hints left, the success notification an ad would send is posted
        // directly, one hint is spent and NoticeLeftNumChanged is posted; otherwise the question
        // layer opens and an ad is requested.
        if (noticeLeft >= 1)
        {
            NotificationCenter.DefaultCenter().PostNotification(null, "OnAdShowSuccessCallBack");//call succeseful callback 
            DataManager.instance.NoticeLeft_used();
            NotificationCenter.DefaultCenter().PostNotification(null, "NoticeLeftNumChanged");
        }
        else
        {
            m_OquestionLayer.gameObject.SetActive(true);
            adController.instance.request_InfeedAd();
        }
        
    }

	public void callback_btnQuestionLayer_false(){

    }

    //when click btn gameview layer
    public void GameLock(){//when click one of the btns in game view
        m_OBJBlock.SetActive(true);
    }

    public void GameUnLock(){
        m_OBJBlock.SetActive(false);
    }

    //loading

    public void ShowLoading()
    {
        // Both loading methods do nothing when no loading layer is assigned.
        if(m_loadingLayer == null)
        {
            return;
        }

        m_loadingLayer.SetActive(true);
        // The layer hides itself after 3 s even if HideLoading never runs; an earlier HideLoading
        // does not cancel this callback.
        DOTween.Sequence().AppendInterval(3).AppendCallback(() =>
        {
            HideLoading();
        }).Play();
    }

    public void HideLoading()
    {
        if (m_loadingLayer == null)
        {
            return;
        }
        m_loadingLayer.SetActive(false);
    }
}
