/*
 * Confirmation popup for unlocking chapter two. setTipsText shows it with a message and No hides
 * it. Callback_buychapterSucc records the unlock, marks level 21 passed, refreshes that chapter's
 * first level button, hides the popup and opens chapter two through the parent
 * MenuSceneController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class lapsLayerController : MonoBehaviour
{
    public Text m_TipsText;
    public Button btnOK;
    public Button btnNo;

    // Use this for initialization
    void Start()
    {
        // Callback_btnOk is empty, so the OK button by itself changes nothing.
        btnOK.GetComponent<Button>().onClick.AddListener(Callback_btnOk);
        btnNo.GetComponent<Button>().onClick.AddListener(Callback_btnNo);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Callback_btnOk()
    {
    }

    //! 解锁章节购买成功回调
    public void Callback_buychapterSucc()
    {
        Debug.Log("Callback_btnOk");
        //! 解锁第二章关卡
        DataManager.instance.Item02Buyed();


        //! 设置第二章第一关状态
        DataManager.instance.setLevelState(21, DataManager.instance.strPass);
        // Must follow setLevelState, because updateButtonState reads the new pass state from
        // DataManager.
        transform.parent.GetComponent<MenuSceneController>().PanelButtonChapter02.transform.Find("btnLevel01").GetComponent<LevelButtonStateController>().updateButtonState();

        callback_BtnHide();
        transform.parent.GetComponent<MenuSceneController>().chapter2Clicked();
    }

    public void Callback_btnNo()
    {
        Debug.Log("Callback_btnNo");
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
