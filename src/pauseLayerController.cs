/*
 * Pause popup showing the selected level number with replay, stage-select and close options.
 * Replay reloads the day scene and reports a level start to analytics; stage select returns to the
 * menu and reports a level failure. OK hides the popup and asks the ad controller to hide the
 * in-feed ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class pauseLayerController : MonoBehaviour
{
    public Text m_TipsText;
    public Text m_Day;//特定关卡名字图片提示

    public GameObject m_btnReplay;
    public GameObject m_btnStage;
    public GameObject m_btnOk;
    // Use this for initialization
    void Start()
    {
        // Reads m_selectedLevel once at start, e.g. level 7 shows "7".
        setDayText(GameManager.instance.m_selectedLevel.ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 隐藏按钮
    public void callback_BtnBack()
    {
        gameObject.SetActive(false);
    }

    // 开启按钮
    public void callback_BtnShow()
    {
        gameObject.SetActive(true);
    }

    public void setTipsText(string c_text)
    {
        callback_BtnShow();
        m_TipsText.text = c_text;
    }

    public void setDayText(string c_text)
    {
        m_Day.text = c_text;
    }

    public void callback_btnReplay()
    {
        SoundManager.instance.effect_btnSource();

        // m_selectedLevel is left unchanged, so the reloaded day scene plays the same level.
        SceneManager.LoadScene("01_WhichDayStartScene");

        // Still runs, because LoadScene switches scenes only after this frame.
        Umeng.GA.StartLevel(GameManager.instance.m_selectedLevel.ToString());
    }

    public void callback_btnStage()
    {
        Debug.Log("clickedcallback_BtnStage");
        GameManager.instance.GoBackToMenu();
        GameManager.instance.m_sceneType = GameManager.SceneType.scenetype02;

        Umeng.GA.FailLevel(GameManager.instance.m_selectedLevel.ToString());
    }

    public void callback_btnOk()
    {
        gameObject.SetActive(false);
        adController.instance.request_hide_InfeedAd();
    }
}
