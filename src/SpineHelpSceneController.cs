/*
 * Starts background music, then loads "01_MenuScene" after waittime seconds. The skip button plays
 * the button sound, kills all tweens including that pending sequence, and loads the menu at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SpineHelpSceneController : MonoBehaviour {
    public float waittime;

    // Use this for initialization
    void Start () {
        SoundManager.instance.bmgSourcePlay();
        DOTween.Sequence().AppendInterval(waittime).AppendCallback(() =>
        {
            SceneManager.LoadScene("01_MenuScene");
        }).Play();
	}
	
	// Update is called once per frame
	void Update () {
    }
    public void CallbackSkip()
    {
        SoundManager.instance.effect_btnSource();
        DOTween.KillAll();
        SceneManager.LoadScene("01_MenuScene");
    }
}
