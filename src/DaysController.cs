/*
 * Controls one level scene. It finds the camera, inventory and yes/no dialog by hierarchy path in
 * Awake, then registers notification handlers in Start. Dropping an inventory item creates a world
 * object through addOBJByObjName and removes the item from the inventory. Remove requests open the
 * yes/no dialog and hand it the notification. The skip button clears the level and either moves to
 * the next level or returns to the menu. Rewarded-ad results decide whether a tip or a skip prompt
 * is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DaysController : MonoBehaviour {


	public GameObject m_OimageitemPackageController;
	public GameObject m_tipsYNLayer;
	public bool initedFlag;
	public GameObject m_gameCamera;
	// Use this for initialization
	void Awake () {
		// The paths are fixed, so renaming or moving these objects in the hierarchy makes the
		// lookups fail.
		m_OimageitemPackageController = GameObject.Find("Main Camera/Canvas/GameMenu/ImageItemPackage");
		m_tipsYNLayer = GameObject.Find("Main Camera").transform.Find("Canvas/tipsYNLayer").gameObject;
		m_gameCamera = GameObject.Find("Main Camera");
	}

	void Start () {
        adController.instance.request_hide_InfeedAd();

        NotificationCenter.DefaultCenter().AddObserver(this, "addOBJtoDayScene");
		NotificationCenter.DefaultCenter().AddObserver(this, "OnBeginDragHandle");
		NotificationCenter.DefaultCenter().AddObserver(this, "OnShowDropYESNOWindow");
		NotificationCenter.DefaultCenter().AddObserver(this, "OnAdShowSuccessCallBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "OnAdRewardFailedCallBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "OnAdCloseCallBack");



		Camera.main.GetComponent<gameCameraController>().m_skipLayer.GetComponent<skipLayer>().btnOK.onClick.AddListener(callback_btnOk);

		// Example: a 1080x2340 screen gives about 0.46, which is at or below 0.51, so the camera
		// zooms out to size 11.8. A 1080x1920 screen gives 0.5625 and keeps its size.
		float ratio = (float)Screen.width / (float)Screen.height;

		if (ratio <= 0.51f)
		{
			//调节视野
			Camera.main.GetComponent<Camera>().orthographicSize = 11.8f;
			Camera.main.GetComponent<Camera>().backgroundColor = new Color(0, 0, 0, 1);

		}

	}


    /// <summary>
    /// Marks the selected level cleared and sets its tip count to -1. OnAdShowSuccessCallBack shows
    /// nothing for a negative count. Levels 20 and 40 return to the menu. Any other level goes to
    /// the next one: level 7 becomes 8, and the start scene is reloaded.
    /// </summary>
    void callback_btnOk()
    {


        int level = GameManager.instance.m_selectedLevel;
        DataManager.instance.ClearLevel(level);

        DataManager.instance.setTipsState(level, -1);


        if (level == 20)
        {
            GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
            GameManager.instance.GoBackToMenu();

        }
        else if(level==40)
        {

            GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
            GameManager.instance.GoBackToMenu();


        }
        else
        {


            GameManager.instance.m_selectedLevel++;
            UnityEngine.SceneManagement.SceneManager.LoadScene("01_WhichDayStartScene");


        }





    }







    void Update () {
		



	}


	public void setLeftBtnDisable() {

		// The arrow buttons are hidden and shown by moving them off screen and back, not by
		// deactivating them.
		m_gameCamera.GetComponent<gameCameraController>().m_btnArrowleft.transform.localPosition = new Vector3(0, -800, 0);
	
	}


	public void setLeftBtnEnable()
	{

		m_gameCamera.GetComponent<gameCameraController>().m_btnArrowleft.transform.localPosition = new Vector3(-114.4f, -51.1f, 0);

	}

	public void setRightBtnDisable() {

		m_gameCamera.GetComponent<gameCameraController>().m_btnArrowright.transform.localPosition = new Vector3(0, 800, 0);

	}

	public void setRightBtnEnable()
	{

		m_gameCamera.GetComponent<gameCameraController>().m_btnArrowright.transform.localPosition = new Vector3(114.4f, -51.1f, 0);

	}



    /// <summary>
    /// The new object takes the screen position of the dragged inventory item and is made before
    /// that item is removed, since it is named after it.
    /// </summary>
    void addOBJtoDayScene(Notification note)
    {

        Vector3 vImageitemPackage = note.sender.GetComponent<RectTransform>().position;

        GameObject addedOne = addOBJByObjName(note.sender.name);

        addedOne.transform.position = vImageitemPackage;

        m_OimageitemPackageController.GetComponent<ImageItemPackageController>().removerePosItem(note.sender.name);


        DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
        {

            // This check waits 0.05 s after placement. If the object is not staying in a collider,
            // it gets an onClicked notification.
            if (!addedOne.GetComponent<OBJColliderEventHandle>().isStayed)
            {

                Debug.Log("无碰撞");
                NotificationCenter.DefaultCenter().PostNotification(addedOne.gameObject.GetComponent<RectTransform>(), "onClicked");



            }

        }).Play();



    }


    void OnBeginDragHandle(Notification note) {
        initedFlag = true;

        m_OimageitemPackageController.GetComponent<ImageItemPackageController>().rePosItemsByName(note.sender.name);




    }


    void OnShowDropYESNOWindow(Notification note) {


        m_tipsYNLayer.gameObject.SetActive(true);
        m_tipsYNLayer.GetComponent<tipsYNLayerController>().setTipsText(LocalizationManager.GetInstance.GetValue("AreYouSureToRemoveItem"));

        // The notification is kept on the dialog so the dialog's own code can act on it once the
        // player answers.
        m_tipsYNLayer.GetComponent<tipsYNLayerController>().note = note;


    }



    public GameObject addOBJByObjName(string c_sName)
    {
        // Only the text before the first underscore picks the prefab. For example, "key_17" and
        // "key" both create "key".
        string[] f_StrArray = c_sName.Split('_');




        GameObject addOne=Instantiate(FactoryItemsController.instance.CreatOBJByName(f_StrArray[0]));




        System.TimeSpan cha = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = System.Convert.ToInt64(cha.TotalSeconds);

  
        // The name is the prefix, an underscore, the Unix seconds and a random float joined as
        // text, so two items added in the same second still differ.
        addOne.name = f_StrArray[0] + "_" + t+Random.Range(0f, 100f);
        addOne.transform.SetParent(transform.Find("canPickedup"));
        addOne.transform.localScale = new Vector3(1f, 1f, 1f);
        return addOne;

    }



    public void removeOBJByName(string c_sName)
    {
        Destroy(transform.Find(c_sName).gameObject);
     
    }


    public void GameLock() {
        m_gameCamera.GetComponent<gameCameraController>().GameLock();

    }

    public void GameUnLock()
    {
        m_gameCamera.GetComponent<gameCameraController>().GameUnLock();

    }



		void OnAdShowSuccessCallBack(Notification not)
		{
    

			int level = GameManager.instance.m_selectedLevel;
			List<dataTips> mData = DataManager.instance.getTipsList();

			// Levels are 1-based, so level 5 reads list entry 4. A count of 0 shows the skip text,
			// and a positive count shows the level's tip and uses one. A negative count does
			// nothing.
			if (mData[level-1].v_tips == 0)
			{

				Camera.main.GetComponent<gameCameraController>().setSkipTipsText(LocalizationManager.GetInstance.GetValue("skipLevel"));
			}
			else if (mData[level-1].v_tips > 0)
			{

				GameManager.instance.GameTips(LocalizationManager.GetInstance.getTipsValueByLevel(level));
				DataManager.instance.UseATip(level);
			}


		}

	void OnAdRewardFailedCallBack(Notification not)
	{
        GameManager.instance.GameTips("OnAdRewardFailedCallBack Level is"+GameManager.instance.m_selectedLevel);

	}

	void OnAdCloseCallBack(Notification not)
	{
        GameManager.instance.GameTips("OnAdCloseCallBack Level is" + GameManager.instance.m_selectedLevel);
    }


}
