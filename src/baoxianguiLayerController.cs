/*
 * Implements a three-digit code panel whose combination is read from the inspector fields m_item01
 * to m_item03. Digit buttons cycle 0 to 9 in a child "Text" label. On success, OK hides the panel
 * and posts "BaoxianguiOpen". On failure it shows the "day16PasswordWrong" tip. Replay reloads a
 * start scene by name, and stage returns to the menu and then records the scene type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class baoxianguiLayerController : MonoBehaviour {

	public GameObject m_btnOk;
	public GameObject m_btnQuit;

	public GameObject m_btnItem01;
	public GameObject m_btnItem02;
	public GameObject m_btnItem03;
	public GameObject m_baoxiangui;

	/// <summary>
	/// These fields are the expected digits. An int field left unset in the inspector is 0, so
	/// untouched fields require 0 on that button.
	/// </summary>
	public int m_item01 = 0;
	public int m_item02;
	public int m_item03;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void callback_btnItem(GameObject c_sender){
		Debug.Log ("callback_btnItem");

		var mText = c_sender.transform.Find ("Text").GetComponent<Text> ();

		// Parsing throws on a non-numeric label. The value 9 is set to -1 so the increment wraps
		// it to 0.
		int currentNum = int.Parse (mText.text);
		if (currentNum == 9) {
			currentNum = -1;
		}
		currentNum += 1;

		mText.text = System.Convert.ToString (currentNum);

		soundtips (c_sender);
	}

	//validate the data
	public bool validatedData(){
		bool isright = false;
		int btnItem01Num = getNum (m_btnItem01);
		int btnItem02Num = getNum (m_btnItem02);
		int btnItem03Num = getNum (m_btnItem03);

		// For example, with fields 2, 5, 0, the labels must read "2", "5" and "0" at the moment OK
		// is pressed.
		if (btnItem01Num == m_item01 && btnItem02Num == m_item02 && btnItem03Num == m_item03) {
			Debug.Log ("success unlocked");
			isright = true;
		}

		return isright;
	}

	public void soundtips(GameObject c_sender){
		SoundManager.instance.effect_youxijiClicked ();
	}

	private int getNum(GameObject c_sender){
		var mText = c_sender.transform.Find ("Text").GetComponent<Text> ();

		int currentNum = int.Parse (mText.text);
		return currentNum;
	}

	//重玩按钮回调函数
	public void callback_btnReplay(){
		SoundManager.instance.effect_btnSource ();
		SceneManager.LoadScene("01_WhichDayStartScene");
	}

	public void callback_btnStage(){
		Debug.Log ("clickedcallback_BtnStage");
		GameManager.instance.GoBackToMenu ();
		// The scene type is assigned after GoBackToMenu returns.
		GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
	}

	//密码确定按钮回调函数
	public void callback_btnOk(){
		if (!validatedData()) {

			GameManager.instance.GameTips (LocalizationManager.GetInstance.GetValue ("day16PasswordWrong"));

		} else {
			//设定密码后的内容
			gameObject.SetActive (false);
			// The sender is this object's OBJBaoxianguiController, which is null if none is
			// attached.
			NotificationCenter.DefaultCenter ().PostNotification (gameObject.GetComponent<OBJBaoxianguiController>(), "BaoxianguiOpen");
		}

	}

	//退出按钮回调函数
	public void callback_m_btnQuit(){
		gameObject.SetActive (false);
	}

	public void callback_BtnBack(){
		SoundManager.instance.effect_btnSource ();
		gameObject.SetActive (false);
	}

}
