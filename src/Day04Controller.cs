/*
 * Runs another level where an Imageitem09IceMaoLiang dropped on OBJWeibolu is stored inside it,
 * and the gate closes after 2 s. While the item is inside and the gate is not open, each
 * onTimeClicked notification raises maoliangInWeiboluClickedNum. When onWeiboluOpen arrives, that
 * count chooses the stage: counts 1 to 3 call maoliangIceToWater with the count, 4 swaps in
 * m_OMaoLiangNomal and ends the stay inside, and 5 or more leads to a loss. Dropping
 * Imageitem08Maoliang on OBJCat clears the level; every other drop sends the item back.
 */
using UnityEngine;
using DG.Tweening;

public class Day04Controller : MonoBehaviour {

	#region 自定义成员变量

    public GameObject m_OimageitemPackageController;

    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;

    public GameObject m_Oclock;

    public GameObject m_Oweibolu;
    /// <summary>
    /// Replaced by the dragged item when it is placed inside OBJWeibolu, and destroyed at stage 4.
    /// </summary>
    public GameObject m_OMaoLiang;
    /// <summary>
    /// Activated at stage 4 and then sent back through onClicked in place of the destroyed item.
    /// </summary>
    public GameObject m_OMaoLiangNomal;

    bool maoliangInWeibolu = false;

    /// <summary>
    /// Read in onWeiboluOpen to choose the stage; a count of 0 matches no branch, so opening the
    /// gate then does nothing.
    /// </summary>
    int maoliangInWeiboluClickedNum = 0;

    #endregion

    #region unity方法

    // Use this for initialization
    void Start ()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");

        NotificationCenter.DefaultCenter().AddObserver(this, "onTimeClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onWeiboluOpen");
        NotificationCenter.DefaultCenter().AddObserver(this, "onWeiboluClose");


        // Both side buttons are disabled at start, and nothing in this class enables them again.
        this.GetComponent<DaysController>().setLeftBtnDisable();
        this.GetComponent<DaysController>().setRightBtnDisable();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    #endregion

    private void onTimeClicked(Notification note)
    {
        // Clicks count only while an item is inside and the gate is not open.
        if(maoliangInWeibolu == false)
        {
            return;
        }
        if(m_Oweibolu.GetComponent<OBJWeiboluController>().mWeiboluState == OBJWeiboluController.WeiboluState.weibolu_Opend)
        {
            return;
        }

        maoliangInWeiboluClickedNum++;
        // Every click from the 5th onward calls playFinished again; counts 1 to 4 only raise the
        // counter.
        if (maoliangInWeiboluClickedNum > 2 && maoliangInWeiboluClickedNum < 5)
        {
        }
        else if(maoliangInWeiboluClickedNum >= 5)
        {
            //播放贴图
            m_Oweibolu.GetComponent<OBJWeiboluController>().playFinished();
        }
    }

    private void onWeiboluOpen(Notification note)
    {
        Debug.Log("onWeiboluOpen");
        if (maoliangInWeibolu == false)
        {
            return;
        }
        if (maoliangInWeiboluClickedNum == 1)
        {
            // Stages 1 to 3 lock and unlock around a direct call, so input is never held.
            this.GetComponent<DaysController>().GameLock();
            m_OMaoLiang.GetComponent<OBJmaoliang>().maoliangIceToWater(1);
            this.GetComponent<DaysController>().GameUnLock();
        }
        else if (maoliangInWeiboluClickedNum == 2)
        {
            this.GetComponent<DaysController>().GameLock();
            m_OMaoLiang.GetComponent<OBJmaoliang>().maoliangIceToWater(2);
            this.GetComponent<DaysController>().GameUnLock();
        }
        else if (maoliangInWeiboluClickedNum == 3)
        {
            this.GetComponent<DaysController>().GameLock();
            m_OMaoLiang.GetComponent<OBJmaoliang>().maoliangIceToWater(3);
            this.GetComponent<DaysController>().GameUnLock();
        }
        else if (maoliangInWeiboluClickedNum == 4)
        {
            this.GetComponent<DaysController>().GameLock();
            // At 0.1 s stage 4 plays; 2 s later the item is destroyed, the normal item is shown
            // and sent back, and the flag is cleared so clock clicks stop counting.
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() => {
                m_OMaoLiang.GetComponent<OBJmaoliang>().maoliangIceToWater(4);
            }).AppendInterval(2f).AppendCallback(() => {
                GameObject.Destroy(m_OMaoLiang);
                m_OMaoLiangNomal.SetActive(true);
                NotificationCenter.DefaultCenter().PostNotification(m_OMaoLiangNomal.gameObject.GetComponent<RectTransform>(), "onClicked");
                this.GetComponent<DaysController>().GameUnLock();
                maoliangInWeibolu = false;

            }).Play(); 

        }
        else if (maoliangInWeiboluClickedNum >= 5)
        {
            this.GetComponent<DaysController>().GameLock();
            //播放变成灰尘的动效
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() => {
                m_OMaoLiang.GetComponent<OBJmaoliang>().maoliangsmoke();
                // The OBJCanPickUpActorController component is removed from the item before the
                // loss is reported 2 s later.
                GameObject.Destroy(m_OMaoLiang.GetComponent<OBJCanPickUpActorController>());
                SoundManager.instance.effect_catsmoke();

            }).AppendInterval(2f).AppendCallback(() => {
                GameManager.instance.GameLose(4, 1);

            }).Play(); 


        }
    }

    private void onWeiboluClose(Notification note)
    {
        // Only logs; closing the gate changes no state here.
        Debug.Log("onWeiboluClose");

    }

    #region 事件绑定

    void onDragEventHandle(Notification note)
    {
        //判断说明东西之间的拖拽已经大于80 然后在拖拽结束的同时进行成功失败判定
        GameObject _obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject _obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log(" the image is :" + _obj01.name);
        Debug.Log(" the obj is :" + _obj02.name);
        this.GetComponent<DaysController>().GameLock();
        //这里如果用的item 类型为 同一类型的项目 比如 剪刀+数错 或 剪刀+猫 也就是限制死了道具牌和可交互的物体 那么这里的判定就会比较简单 但是如果不独享此时可以用tag 判定 之后再进行提取也可以 有机会的话 可以尝试一下
        if (_obj01.name.Split('_')[0] == "Imageitem09IceMaoLiang" && _obj02.name == "OBJWeibolu")
        {
            //设置微波炉道具
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                Debug.Log("首先打开微波炉");
                // playOpenGate is called only when the gate is closed; an open gate is left as it
                // is.
                if(_obj02.gameObject.GetComponent<OBJWeiboluController>().mWeiboluState == OBJWeiboluController.WeiboluState.weibolu_Closed)
                {
                    _obj02.gameObject.GetComponent<OBJWeiboluController>().playOpenGate();
                }
                _obj02.gameObject.GetComponent<OBJWeiboluController>().itemsContained = _obj01.gameObject;
                m_OMaoLiang = _obj01.gameObject;
                _obj01.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                _obj01.transform.position = new Vector3(2.3f, 0.8f, 2f);
                // The flag is set while the gate may still be open, but onTimeClicked ignores
                // clicks until its state is no longer weibolu_Opend.
                maoliangInWeibolu = true;

            }).AppendInterval(2f).AppendCallback(() =>
            {
                _obj02.gameObject.GetComponent<OBJWeiboluController>().playCloseGate();
                // The clock's own count is reset with each new load; maoliangInWeiboluClickedNum is not
                // reset here.
                m_Oclock.GetComponent<clockController>().clickedTimes = 0;
                this.GetComponent<DaysController>().GameUnLock();
            }).Play();
            return;
        }
        else if (_obj01.name.Split('_')[0] == "Imageitem08Maoliang" && _obj02.name == "OBJCat")
        {
            // The cat's collider is disabled, then the item is destroyed at 0.1 s and GameClear
            // fires 2 s after that.
            m_OCat.GetComponent<BoxCollider>().enabled = false;
            this.GetComponent<DaysController>().GameLock();
            //成功的拖拽cat and MaoLiang
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
            {
                GameObject.Destroy(_obj01);
                m_OCat.GetComponent<OBJCatController>().cathappymusic();
                SoundManager.instance.effect_CatHappy();

            }).AppendInterval(2f).AppendCallback(() =>
            {
                GameManager.instance.GameClear();
            }).Play(); 
            return;
        }
        else
        {
            //失败的拖拽回去
            //回去自动开始点击
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                // Any other pair is returned by posting onClicked with the item's RectTransform as
                // sender.
                NotificationCenter.DefaultCenter().PostNotification(_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
            return;
        }


    }

    /// <summary>
    /// This handler is registered in Start but has an empty body, so cat-click notifications change
    /// nothing in this level.
    /// </summary>
    void CatClicked(Notification note)
    {

    }
    #endregion


}
