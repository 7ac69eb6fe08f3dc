/*
 * A shop overlay. The back button hides it, and each purchase button is disabled for 2 s after a
 * tap and then re-enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class shoplayerController : MonoBehaviour {




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void callback_BtnBack()
	{
		// 播放音效
		SoundManager.instance.effect_btnSource ();
		
		gameObject.SetActive (false);
	}

	public void callback_BtnChapter2(GameObject btnObj)
	{

		// Disabling only the Button component keeps it visible while ignoring taps. The sequence
		// re-enables it after 2.0 s, so repeat taps in that window are dropped.
		btnObj.GetComponent<Button> ().enabled = false;

		DOTween.Sequence ().AppendInterval (2.0f).AppendCallback (() => {

			btnObj.GetComponent<Button> ().enabled = true;

		}).Play ();


		SoundManager.instance.effect_btnSource ();

	}

	public void callback_BtnRemoveAD(GameObject btnObj)
	{

		btnObj.GetComponent<Button> ().enabled = false;
		
		DOTween.Sequence ().AppendInterval (2.0f).AppendCallback (() => {
			
			btnObj.GetComponent<Button> ().enabled = true;
			
		}).Play ();

		
		SoundManager.instance.effect_btnSource ();


	}




}
