/*
 * Skip-level popup: setTipsText shows it with a message, No hides it and OK only logs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class skipLayer : MonoBehaviour
{
    public Text m_TipsText;
    public Button btnOK;
    public Button btnNo;

    // Use this for initialization
    void Start()
    {
        // Only No is wired in code; btnOK gets no listener here.
        btnNo.GetComponent<Button>().onClick.AddListener(Callback_btnNo);
    }

    void Update()
    {

    }

    public void Callback_btnOk()
    {
        Debug.Log("Callback_btnOk");
    }

    public void Callback_btnNo()
    {
        callback_BtnHide();
    }

    // 隐藏按钮
    public void callback_BtnHide()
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
}
