/*
 * Implements a four-digit code panel in which each digit button cycles 0 to 9 in its child "Text"
 * label. OK parses the four labels and checks them against fixed digits in validatedData. On a
 * mismatch it shows the "day40NumWrong" tip. On a match it hides the panel and posts
 * "ATMClickedRight" with this object's qukuanjiController as sender. Quit and back only hide the
 * panel, and back also plays a button sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class NumberqukuanjiLayerController : MonoBehaviour {

	public GameObject m_btnOk;
	public GameObject m_btnQuit;

	public GameObject m_btnItem01;
	public GameObject m_btnItem02;
	public GameObject m_btnItem03;
	public GameObject m_btnItem04;
	public GameObject m_inputbox;

	public int m_item01;
	public int m_item02;
	public int m_item03;
	public int m_item04;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void callback_btnItem(GameObject c_sender){
		Debug.Log ("callback_btnItem");

		var mText = c_sender.transform.Find ("Text").GetComponent<Text> ();

		// Throws on a non-numeric label. Otherwise 9 becomes -1 and then 0 after the increment, so
		// each digit stays within 0 to 9.
		int currentNum = int.Parse (mText.text);
		if (currentNum == 9) {
			currentNum = -1;
		}
		currentNum += 1;

		mText.text = System.Convert.ToString (currentNum);

		soundtips(c_sender);
	}

	//validate the data
	public bool validatedData(){
		bool isright = false;
		int btnItem01Num = getNum (m_btnItem01);
		int btnItem02Num = getNum (m_btnItem02);
		int btnItem03Num = getNum (m_btnItem03);
		int btnItem04Num = getNum (m_btnItem04);

		// All four digits must match together; there is no partial credit.
		if (btnItem01Num == 1 && btnItem02Num == 3 && btnItem03Num == 5 && btnItem04Num == 7) {
			Debug.Log ("success unlocked");
			isright = true;
		}

		return isright;
	}

	public void soundtips(GameObject c_sender){
		SoundManager.instance.effect_youxijiClicked ();
	}

	/// <summary>
	/// Parses the label that callback_btnItem writes, so the check uses exactly what the player
	/// sees.
	/// </summary>
	private int getNum(GameObject c_sender){
		var mText = c_sender.transform.Find ("Text").GetComponent<Text> ();

		int currentNum = int.Parse (mText.text);
		return currentNum;
	}


	//密码确定按钮回调函数
	public void callback_btnOk(){
		if (!validatedData()) {

			GameManager.instance.GameTips (LocalizationManager.GetInstance.GetValue ("day40NumWrong"));

		} else {
			//设定密码后的内容
			gameObject.SetActive (false);
            // Hiding happens first, so the panel is already inactive when observers of
            // "ATMClickedRight" run.
            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<qukuanjiController>(), "ATMClickedRight");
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
