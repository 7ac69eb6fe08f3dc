/*
 * A settings overlay. Its slider drives the background music volume, and its back button hides the
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingLayerController : MonoBehaviour {
	
	public Slider mSlider;

	public Text mLabelCode;
	
	// Use this for initialization
	void Start () {
		// Registered once in Start, so every later slider change goes straight to SliderChanged.
		mSlider.GetComponent<Slider> ().onValueChanged.AddListener (SliderChanged);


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


	void SliderChanged(float c_value)
	{
		Debug.Log (c_value);


		// The slider value is written unchanged, so the slider's range must fit
		// AudioSource.volume's 0–1.
		SoundManager.instance.bmgSource.volume = c_value;
	}


	public void callback_BtnExchange()
	{

		string codeStr = mLabelCode.text.ToString ();

		if (codeStr == string.Empty) {

			return;
		}

	}

}
