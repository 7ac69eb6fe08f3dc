/*
 * Handles the comic selection scene: hides an in-feed ad on start, returns to the menu scene, and
 * opens comics 1 to 3 only when their saved state matches the r state, otherwise showing a
 * localized tip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheManhuaSceneController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		adController.instance.request_hide_InfeedAd();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	public void callback_btnTop()
	{
		SoundManager.instance.effect_btnSource();
		GameManager.instance.m_sceneType = GameManager.SceneType.scenetype01;
		SceneManager.LoadScene("01_MenuScene");
	}
	
	public GameObject mTipsLayer;
	public void EnterManhua(GameObject obj)
	{
		// Recorded before any check, so it is set even when the tip is shown instead of a scene
		// loading.
		GameManager.instance.mSceneOfLast = GameManager.SceneOfLast.BackToManhuaScene;
		if(obj.name == "1")
		{
			if(DataManager.instance.getManhuaState(1) == DataManager.ManhuaState.r.ToString())
			{
				GameManager.instance.LoadSpineSceneWithNum(1);
				return;
			}
		}
		else if(obj.name == "2")
		{
			if(DataManager.instance.getManhuaState(2) == DataManager.ManhuaState.r.ToString())
			{
				GameManager.instance.LoadSpineSceneWithNum(2);
				return;
			}
		}
		else if(obj.name == "3")
		{
			if(DataManager.instance.getManhuaState(3) == DataManager.ManhuaState.r.ToString())
			{
				GameManager.instance.LoadSpineSceneWithNum(3);
				return;
			}
		}
		// Reached for any other button name and for comics 1 to 3 whose state is not r.
		mTipsLayer.SetActive(true);
		mTipsLayer.GetComponent<tipsLayerController>().setTipsText(LocalizationManager.GetInstance.GetValue("ManhuaNotPlayed"));
	}
	
	
	// Otherbtn
	public void rate()
	{
		SoundManager.instance.effect_btnSource();
		Application.OpenURL("http://www.studio-site.example/");
	}
	public void feedback()
	{
		SoundManager.instance.effect_btnSource();
		Application.OpenURL("http://www.studio-site.example/");
	}
}
