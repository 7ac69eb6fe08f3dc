/*
 * Hint popup with up to four hint buttons per level. On enabling it reads how many hints the level
 * has used and enables buttons. Pressing hint n shows the localized hint directly when the use
 * count allows; otherwise it requests a video ad and disables the pressed button for a second. Ad
 * show or close notifications hide the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class questionLayerController : MonoBehaviour
{
    public Text m_TipsText;//提示文本
    public GameObject[] m_btnYes;
    public GameObject m_btnBuyMagicSticks;
    public GameObject m_btnNo;


    void Awake()
    {
        // Registered in Awake rather than OnEnable, so it happens once per object.
        NotificationCenter.DefaultCenter().AddObserver(this, "OnAdShowSuccessCallBack");
        NotificationCenter.DefaultCenter().AddObserver(this, "OnAdCloseCallBack");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        int state = DataManager.instance.getTipsState(GameManager.instance.m_selectedLevel);
        // State 0 gives setButtons(3), enabling indices 0 to 3; state 3 gives 0, enabling only the
        // first.
        setButtons(3 - state);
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

    //! 设置提示文本
    public void setTipsText(string c_text)
    {
        callback_BtnShow();
        m_TipsText.text = c_text;
    }

    //! 设置按钮显示
    public void setButtons(int c_index)
    {
        // Only enables, from index 0 up to c_index; later buttons keep their interactable flag,
        // and a negative c_index enables none.
        for (int i = 0; i < m_btnYes.Length; ++i)
        {
            if (i <= c_index)
            {
                m_btnYes[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// c_index is 1-based: button n maps to m_btnYes[n - 1], and values outside 1 to
    /// m_btnYes.Length throw on that access.
    /// </summary>
    public void callback_btnYes(int c_index)
    {
        int level;//! 得到关卡索引
        level = GameManager.instance.m_selectedLevel;
        //! 得到关卡链表
        List<dataTips> tiplist;
        tiplist = DataManager.instance.getTipsList();
        //! 得到使用次数
        int state;
        state = DataManager.instance.getTipsState(level);

        // Button n shows a hint directly when state is below 4 - n, using times 4 - n; e.g. state
        // 1 with button 2 shows times 2, while state 2 with button 2 falls through to the video
        // request.
        if (c_index == 1)
        {
            if (state < 3)//! 还有次数时
            {
                gameObject.SetActive(false);
                GameManager.instance.GameTips(LocalizationManager.GetInstance.getTipsValueByLevelAndTimes(level, 3));
                return;
            }
        }
        else if (c_index == 2)
        {
            if (state < 2)//! 还有次数时
            {
                gameObject.SetActive(false);
                GameManager.instance.GameTips(LocalizationManager.GetInstance.getTipsValueByLevelAndTimes(level, 2));
                return;
            }
        }
        else if (c_index == 3)
        {
            if (state < 1)//! 还有次数时
            {
                gameObject.SetActive(false);
                GameManager.instance.GameTips(LocalizationManager.GetInstance.getTipsValueByLevelAndTimes(level, 1));
                return;
            }
        }
        else if (c_index == 4)
        {
            if (state < 0)//! 还有次数时
            {
                gameObject.SetActive(false);

                // Button 4 shows skip text through the camera controller instead of a hint.
                Camera.main.GetComponent<gameCameraController>().setSkipTipsText(LocalizationManager.GetInstance.GetValue("skipLevel"));
                return;
            }
        }

        // The popup is hidden by the ad notifications, not here.
        adController.instance.request_video();

        //! 设置保密
        m_btnYes[c_index - 1].GetComponent<Button>().enabled = false;
        // The pressed button stays disabled for one second, blocking repeat presses.
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            //! 设置解密
            m_btnYes[c_index - 1].GetComponent<Button>().enabled = true;
        }).Play();
    }

    public void callback_btnBuyMagicSticks()
    {
        //! 设置保密
        m_btnBuyMagicSticks.GetComponent<Button>().enabled = false;
        // Only the one-second disable happens here; no purchase call is made in this method.
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            //! 设置解密
            m_btnBuyMagicSticks.GetComponent<Button>().enabled = true;
        }).Play();
    }

    public void callback_btnNo()
    {
        gameObject.SetActive(false);
        // Closing also asks the ad controller to hide the in-feed ad, as the pause popup's OK
        // does.
        adController.instance.request_hide_InfeedAd();
    }

    //! 广告播放成功回调
    void OnAdShowSuccessCallBack(Notification note)
    {
        gameObject.SetActive(false);
    }

    //! 广告关闭回调
    void OnAdCloseCallBack(Notification note)
    {
        gameObject.SetActive(false);
    }
}
