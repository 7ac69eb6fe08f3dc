/*
 * Drives one achievement button in the list: config shows its picture and new marker from the
 * saved state. A click opens the shared detail layer, or, for a locked achievement, the shared
 * yes/no tips layer that offers a video. Every button subscribes to the same tips buttons and to
 * the OnAchieveAdCallBack notification. adController.instance.mAchieveButtonStateController
 * therefore records which button opened the tips, and each handler acts only when its index
 * matches. After the detail layer closes, its callback clears the new flag and reruns config.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class achieveButtonStateController : MonoBehaviour {
    public int index;
    UnityEngine.UI.Image mspriteContent;
    UnityEngine.UI.Image mspriteNew;
    GameObject mDetailAchievementLayer;
    GameObject item;

    GameObject mTipsLayer;

    bool isNewFlag = false;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "OnAchieveAdCallBack");
        mspriteContent = transform.Find("ImageShow/ImageContent").GetComponent<UnityEngine.UI.Image>();
        mspriteNew = transform.Find("ImageShow/ImageNew").GetComponent<UnityEngine.UI.Image>();

        mDetailAchievementLayer = GameObject.Find("Canvas").transform.Find("MenuScene/DetailAchievementLayer").gameObject;

        mTipsLayer = GameObject.Find("Canvas").transform.Find("MenuScene/tipsYNLayer").gameObject;
        var btnOk = mTipsLayer.transform.Find("scene/btnOk").GetComponent<UnityEngine.UI.Button>();
        var btnNo = mTipsLayer.transform.Find("scene/btnNo").GetComponent<UnityEngine.UI.Button>();

        btnOk.GetComponent<Button>().onClick.AddListener(Callback_btnOk);
        btnNo.GetComponent<Button>().onClick.AddListener(Callback_btnNo);

        config();
    }

    public void OnAchieveAdCallBack() {
        // Only the button that opened the tips reacts; it hides the tips and shows its detail
        // view.
        if (index == adController.instance.mAchieveButtonStateController.index) {
            mTipsLayer.SetActive(false);
            OnShowAchievementResult();
        }
    }

    void Callback_btnOk() {
        if (index == adController.instance.mAchieveButtonStateController.index) {
            adController.instance.request_video();
        }

    }

    /// <summary>
    /// Every button listens here, so the layer is hidden once per button; repeating it is harmless.
    /// </summary>
    void Callback_btnNo() {
        mTipsLayer.SetActive(false);
    }

    void config() {
        if (DataManager.instance.m_sAchievementLocked == DataManager.instance.getAchievementStateByIndex(index)) {
            mspriteNew.gameObject.SetActive(isNewFlag);
        } else if (DataManager.instance.m_sAchievementUnLockedNew == DataManager.instance.getAchievementStateByIndex(index)) {
            // isNewFlag stays true after configByIndex marks the achievement read, so the marker
            // stays visible on the read branch until callback clears it.
            isNewFlag = true;
            // index is 1-based, so the picture is at index - 1.
            mspriteContent.sprite = GameLoseDataController.instance.allAchievePic[index - 1];
            mspriteContent.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            mspriteNew.gameObject.SetActive(isNewFlag);
        } else if (DataManager.instance.m_sAchievementUnLockedReaded == DataManager.instance.getAchievementStateByIndex(index)) {
            mspriteContent.sprite = GameLoseDataController.instance.allAchievePic[index - 1];
            mspriteContent.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            mspriteNew.gameObject.SetActive(isNewFlag);
        }
    }

    void Update() {

    }
    public void OnBtnObjClick() {
        if (DataManager.instance.m_sAchievementLocked == DataManager.instance.getAchievementStateByIndex(index)) {
            mTipsLayer.SetActive(true);
            mTipsLayer.transform.Find("scene/imgWindow/Text").GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue("GetHelpTipsOfAchieve");
            adController.instance.mAchieveButtonStateController = this;

        } else {
            OnShowAchievementResult();
        }
    }

    public void OnShowAchievementResult() {
        // The detail layer is shared, so this overwrites any earlier button's callback; it must be
        // set before the layer can be closed, since closing calls mCallback.
        mDetailAchievementLayer.GetComponent<configDetailAchievementItem>().mCallback = callback;
        mDetailAchievementLayer.GetComponent<configDetailAchievementItem>().configByIndex(GameLoseDataController.instance.allAchievePic[index - 1], GameLoseDataController.instance.allAchieveKey[index - 1], isNewFlag, index);
        mDetailAchievementLayer.SetActive(true);
    }

    public void callback(GameObject sender) {
        isNewFlag = false;
        config();
    }


}
