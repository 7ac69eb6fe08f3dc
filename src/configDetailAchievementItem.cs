/*
 * Fills the shared achievement detail view for one achievement. configByIndex takes the picture,
 * text, new flag and 1-based index from the calling button, styles the picture by the saved state,
 * and moves an UnlockedNew achievement to UnlockedReaded. setInVisable reports back through
 * mCallback before hiding the view, and callback_btnshare hands sharing to httpController.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class configDetailAchievementItem : MonoBehaviour
{
    public Text mTextTips;
    public GameObject mSprite;
    public GameObject mNew;
    public System.Action<GameObject> mCallback;
    public int mIndex; //成就index  
    public Sprite m_UnSelectedImg; //未选中
    public Material mMaterial;
    void Start()
    {
       
    }

    void Update()
    {

    }

    public void configByIndex(Sprite c_sprite, string c_string, bool c_bool, int index)
    {
        //未解鎖
        if (DataManager.instance.m_sAchievementLocked == DataManager.instance.getAchievementStateByIndex(index))
        {
            mSprite.GetComponent<Image>().sprite = c_sprite;
            // Locked pictures use mMaterial with the picture's first child shown, the same locked
            // look the list gives its buttons.
            mSprite.GetComponent<Image>().material = mMaterial;
            mSprite.transform.GetChild(0).gameObject.SetActive(true);
            mSprite.GetComponent<Image>().SetNativeSize();
            mTextTips.text = c_string;
            mNew.SetActive(false);
        }
        //已解锁，未读
        else if (DataManager.instance.m_sAchievementUnLockedNew == DataManager.instance.getAchievementStateByIndex(index))
        {

            mSprite.GetComponent<Image>().sprite = c_sprite;
            mSprite.GetComponent<Image>().material =null;
            mSprite.transform.GetChild(0).gameObject.SetActive(false);
            mSprite.GetComponent<Image>().SetNativeSize();
            mTextTips.text = c_string;
            mNew.SetActive(c_bool);

            //解鎖已讀
            DataManager.instance.setAchieveStateByAchieveIndex(index, DataManager.instance.m_sAchievementUnLockedReaded);
        }
        //已解锁，已读
        else if (DataManager.instance.m_sAchievementUnLockedReaded == DataManager.instance.getAchievementStateByIndex(index))
        {
            mSprite.GetComponent<Image>().sprite = c_sprite;
            mSprite.GetComponent<Image>().material = null;
            mSprite.transform.GetChild(0).gameObject.SetActive(false);
            mSprite.GetComponent<Image>().SetNativeSize();
            mTextTips.text = c_string;
            mNew.SetActive(false);
        }

    
    }

    public void setInVisable()
    {
            // mCallback must already be set (OnShowAchievementResult assigns it); the button uses
            // it to clear its new flag and restyle itself.
            mCallback(gameObject);
            gameObject.SetActive(false);


    }


    public void callback_btnshare()
    {
        httpController.instance.shareBtn();
    }
    

}
