/*
 * A yes/no dialog that reports the answer as an "onDropYes" or "onDropNo" notification, sent with
 * the RectTransform of the sender stored in note, and then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class tipsYNLayerController : MonoBehaviour
{
    public Text m_TipsText;
    /// <summary>
    /// Must be set before either answer button is pressed, with a sender that has a RectTransform,
    /// because both callbacks read note.sender.
    /// </summary>
    public Notification note;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void callback_BtnYES()
    {
        NotificationCenter.DefaultCenter().PostNotification(note.sender.GetComponent<RectTransform>(), "onDropYes");
        gameObject.SetActive(false);
    }

    public void callback_BtnNO()
    {
        NotificationCenter.DefaultCenter().PostNotification(note.sender.GetComponent<RectTransform>(), "onDropNo");
        gameObject.SetActive(false);
    }

    public void callback_BtnShow()
    {
        gameObject.SetActive(true);
    }

    public void setTipsText(string c_text)
    {
        callback_BtnShow();
        m_TipsText.text = c_text;
    }
}
