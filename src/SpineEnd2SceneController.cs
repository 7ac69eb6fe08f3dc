/*
 * Shows a scene for waittime seconds, then leaves it, and a skip button can leave it early. The
 * next step depends on GameManager.instance.mSceneOfLast. BackToFirstDayScene loads
 * "01_WhichDayStartScene". BackToMainScene calls GoBackToAboutUS. Any other value loads
 * "00_TheManhuaScene". The timed exit and the skip run the same three-way choice, so a change to
 * one should be copied to the other.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SpineEnd2SceneController : MonoBehaviour {
    /// <summary>
    /// Seconds to wait before the automatic exit, set in the Inspector.
    /// </summary>
    public float waittime;

    // Use this for initialization
    void Start () {
        DOTween.Sequence().AppendInterval(waittime).AppendCallback(() =>
        {
            if(GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToFirstDayScene)
            {
                SceneManager.LoadScene("01_WhichDayStartScene");
            }
            else if(GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToMainScene)
            {
                GameManager.instance.GoBackToAboutUS();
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
        // KillAll also stops the pending sequence from Start, so its callback cannot run a second
        // exit after the skip.
        DOTween.KillAll();
        if (GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToFirstDayScene)
        {
            SceneManager.LoadScene("01_WhichDayStartScene");
        }
        else if (GameManager.instance.mSceneOfLast == GameManager.SceneOfLast.BackToMainScene)
        {
            GameManager.instance.GoBackToAboutUS();
        }
        else
        {
            SceneManager.LoadScene("00_TheManhuaScene");
        }
    }
}
