/*
 * Leaves this scene after waittime seconds, or at once through CallbackSkip, using
 * GameManager.instance.mSceneOfLast to choose where to go. BackToWhichDayScene loads
 * "01_WhichDayStartScene". BackToMainScene calls GoBackToMenu and then sets m_sceneType to
 * scenetype02. Any other value loads "00_TheManhuaScene".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SpineSceneController : MonoBehaviour {
    public float waittime;

    // Use this for initialization
    void Start () {
        // The sequence is not stored anywhere, so it can only be stopped by killing all tweens, as
        // CallbackSkip does.
        DOTween.Sequence().AppendInterval(waittime).AppendCallback(() =>
        {
            if(GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToWhichDayScene)
            {
                SceneManager.LoadScene("01_WhichDayStartScene");
            }
            else if(GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToMainScene)
            {
                GameManager.instance.GoBackToMenu();
                // This runs after GoBackToMenu returns, so anything GoBackToMenu does happens
                // before m_sceneType changes.
                GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
            }
            else
            {
                SceneManager.LoadScene("00_TheManhuaScene");
            }
        }).Play();
    }
    void Update()
    {
    }
    public void CallbackSkip()
    {
        SoundManager.instance.effect_btnSource();
        // Stops the pending Start sequence so the timed branch cannot fire after this skip.
        DOTween.KillAll();
        // These branches mirror the Start callback, so waiting and skipping reach the same scene.
        if (GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToWhichDayScene)
        {
            SceneManager.LoadScene("01_WhichDayStartScene");
        }
        else if (GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToMainScene)
        {
            GameManager.instance.GoBackToMenu();
            GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;
        }
        else
        {
            SceneManager.LoadScene("00_TheManhuaScene");
        }
    }
}
