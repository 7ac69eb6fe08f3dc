/*
 * Shows a text message on an overlay panel, and hides the panel and the in-feed ad when back is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class tipsLayerController : MonoBehaviour
{
    public Text m_TipsText;

    /// <summary>
    /// When true, the back button leaves the panel open.
    /// </summary>
    public bool isOverWrite;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void callback_BtnBack()
    {
        if (!isOverWrite)
        {
            gameObject.SetActive(false);
            adController.instance.request_hide_InfeedAd();
        }
    }

    public void callback_BtnShow()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Activates the panel before setting the text, so one call both shows and fills the message.
    /// </summary>
    public void setTipsText(string c_text)
    {
        callback_BtnShow();
        m_TipsText.text = c_text;
    }
}
