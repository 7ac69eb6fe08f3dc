/*
 * Plays a scripted ending scene and counts a day number on screen. Start stops the background
 * music, plays the ending sound effect and starts storyPlay's timed sequence. That sequence hides
 * the menu scene, runs the cat and girl tweens side by side, and finally shows a localized ending
 * tip and wires the OK button to OnClick. Update meanwhile steps the counter text every 0.2 s. The
 * notification handlers only log or forward a click.
 */
using UnityEngine;
using UnityEngine.UI;
using tk2dRuntime.TileMap;
using DG.Tweening;


public class DayEnd : MonoBehaviour {

	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;

	public GameObject m_gameCamera;
	public Button btnOk;
	public GameObject m_tipsLayer;
	public GameObject m_MenuScene;

	public Text m_dayTips;
	private float nowTime;
	private float changetime=0.36f;
	private float rateTime=0.2f;

    // Use this for initialization
    void Start () {

		// The method names given here must match the notification names, because
		// NotificationCenter calls a method with that name on this object.
		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
		NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

	
		SoundManager.instance.stopbmgSourcePlay();

		SoundManager.instance.effect_End();

		// The counter starts at 1 because Update parses this text back as an int on every step.
		m_dayTips.text = "1";

		storyPlay();

	}

	public void OnClick()
	{
		GameManager.instance.GoBackToMenu();
		GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;

	}


    public void storyPlay()
    {





        // All steps share one sequence, so the delays add up: the menu hides at 3 s, the actors
        // start at 3.01 s, and the ending tip appears at 10.01 s.
        DOTween.Sequence().AppendInterval(3).AppendCallback(() =>
        {
	
            m_MenuScene.gameObject.SetActive(false);

        }).AppendInterval(0.01f).AppendCallback(()=> {

			catRun();
			girlRun();

			
		}).AppendInterval(7f).AppendCallback(() => {

			GameManager.instance.GameTips(LocalizationManager.GetInstance.GetValue("dayendthe_end"));
			m_tipsLayer.GetComponent<tipsLayerController>().isOverWrite = true;
			// The listener is added only here, so the OK button does nothing until the ending tip
			// has been shown.
			btnOk.GetComponent<Button>().onClick.AddListener(OnClick);

		}).Play();





    }




    /// <summary>
    /// Both branches only log, and any other scene state is ignored.
    /// </summary>
    void SceneChange(Notification note) {
    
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

		// Throttles counting to one step per 0.2 s. Because nowTime is reset to 0, any time beyond
		// 0.2 s is dropped rather than carried over.
		nowTime += Time.deltaTime;
		if (nowTime < rateTime)
		{

			return;
		}
		nowTime = 0;

		int day = int.Parse(m_dayTips.text);

		// The counter stops after showing 201: at 200 the check fails and it steps to 201, and at
		// 201 it returns.
		if (day > 200)
			return;
		day++;

		Debug.Log(day);

		m_dayTips.text = day.ToString();


	}





	void onDragEventHandle(Notification note)  
    {

        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;


        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);



        // After 0.05 s this posts onClicked, with the dragged image's RectTransform as the sender.
        DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() => {

            NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
        }).Play();





    }

	void CatClicked(Notification note)
	{

	}



	/// <summary>
	/// The cat runs for 3 s, then jumps for 0.8 s, so its motion ends about 3.81 s after the
	/// sequence starts.
	/// </summary>
	void catRun() {


		DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() => {

			m_OCat.GetComponent<tk2dSpriteAnimator>().Play("catRun");
			m_OCat.transform.DOMove(new Vector3(-2.5f, -4.94001f, 0f), 3f).SetEase(Ease.InOutSine);


		}).AppendInterval(3f).AppendCallback(()=> {

			m_OCat.GetComponent<tk2dSpriteAnimator>().Play("catJump02");
			
			m_OCat.transform.DOMove(new Vector3(-0.7516382f, -3.535079f, 0f), 0.8f).SetEase(Ease.InOutSine);

		}).Play();

	
	
	
	
	}


	/// <summary>
	/// girlRun starts in the same frame as catRun and uses the same 0.01 s and 3 s delays, so the
	/// girl crouches just as the cat jumps.
	/// </summary>
	void girlRun() {

		DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() => {


			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
			m_OActorGirl.transform.DOMove(new Vector3(0f, -3.59f, 0f), 3f).SetEase(Ease.InOutSine);


		}).AppendInterval(3f).AppendCallback(()=> {


			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");

		}).AppendInterval(0.8f).AppendCallback(() => {

			// This runs 3.81 s in, when the cat's 0.8 s jump has finished. The cat is destroyed
			// and the girl is placed and played as the winning pose.
			Destroy(m_OCat);
			m_OActorGirl.transform.position = new Vector3(0f, -1.3f, 0f);
			m_OActorGirl.transform.localScale = new Vector3(1f, 1f, 1f);
			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlWinGame");

		}).Play();

	
	
	
	}





}
