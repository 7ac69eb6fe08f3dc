/*
 * Runs one level's interactions by handling two notifications: an item image dragged onto a scene
 * object, and a click on the cat. Each handler calls GameLock on the sibling DaysController and
 * then plays a timed DOTween sequence that ends in GameManager.GameLose or GameClear, or sends the
 * item back. The isZhenTouReady flag carries state between drops. It is set by one drop and later
 * decides whether the doumaobang-on-cat sequence loses or sets the cat to ActorReadyToWin, which
 * is the state in which a cat click wins.
 */
using UnityEngine;
using DG.Tweening;

public class Day03Controller : MonoBehaviour
{
    #region 自定义成员变量

    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;
    /// <summary>
    /// Only the Imageitem05Zhentou02-on-OBJempty drop sets this, and nothing here clears it. The
    /// end of the doumaobang sequence reads it, and so does the Maoliang branch, which sends the
    /// item back when it is true.
    /// </summary>
    bool isZhenTouReady = false;

    #endregion
    //---------------------------------
    #region unity方法

    private void Start()
    {
        // The registered names are the same as the handler method names in this class.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
    }

    private void Update()
    {
    }

    #endregion
    //---------------------------------
    #region 事件处理

    void onDragEventHandle(Notification note)
    {
        //判断说明东西之间的拖拽已经大于80 然后在拖拽结束的同时进行成功失败判定
        GameObject _obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        // _obj01 is the dragged item and is matched by name prefix; _obj02 is the target and is
        // matched by its full name. Both come from the sender's OBJColliderEventHandle component.
        GameObject _obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log(" the image is :" + _obj01.name);
        Debug.Log(" the obj is :" + _obj02.name);
        // The lock is taken before any branch is chosen. Only the Zhentou branch and the
        // ready-to-win end of the doumaobang sequence call GameUnLock in this class.
        this.GetComponent<DaysController>().GameLock();
        //这里如果用的item 类型为 同一类型的项目 比如 剪刀+数错 或 剪刀+猫 也就是限制死了道具牌和可交互的物体 那么这里的判定就会比较简单 但是如果不独享此时可以用tag 判定 之后再进行提取也可以 有机会的话 可以尝试一下
        if (_obj01.name.Split('_')[0] == "Imageitem06Jiandao" && _obj02.name == "OBJdashu")
        {
            //这里播放动效
            m_ODashu.GetComponent<OBJdashuController>().playShow();

            GameObject.Destroy(_obj01, 0.05f);

            // The 2.5 s delay lets playShow run before the loss is reported.
            DOTween.Sequence().AppendInterval(2.5f).AppendCallback(() =>
            {
                GameManager.instance.GameLose(3, 4);
            }).Play();
            return;
        }
        // Every other item dropped on OBJdashu is returned. This branch must stay after the
        // Jiandao check, or that drop would never reach its own branch.
        if (_obj02.name == "OBJdashu")
        {
            //失败的拖拽回去
            //回去自动开始点击
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                // Posting onClicked with the item's RectTransform as sender after 0.05 s is the
                // same return path used by the other failed drops.
                NotificationCenter.DefaultCenter().PostNotification(_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
            return;
        }
        if (_obj01.name.Split('_')[0] == "Imageitem07doumaobang" && _obj02.name == "OBJCat")
        {
            // The collider stays off for the whole sequence so the cat cannot be clicked. It is
            // turned back on only when the cat reaches ActorReadyToWin.
            m_OCat.GetComponent<BoxCollider>().enabled = false;

            GameObject.Destroy(_obj01);
            this.GetComponent<DaysController>().GameLock();
            // Timeline, traced: at 0.01 s the girl walks for 3 s; at about 3.01 s she switches
            // animation and the cat is placed on the cupboard; at about 5.01 s the cat jumps down
            // over 1 s; at about 6.01 s and 7.01 s isZhenTouReady picks failure or readiness.
            DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() =>
            {
                //女孩 
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
                m_OActorGirl.transform.DOLocalMove(new Vector3(0f, -1.8f, 0f), 3f);
            }).AppendInterval(3f).AppendCallback(() =>
            {
                //女孩
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDouMaoBang");
                m_OActorGirl.transform.DOLocalMove(new Vector3(0.15f, -1.8f, 0f), 0.25f);
                m_OActorGirl.transform.localScale = new Vector3(1f, 1f, 1f);

                //猫播放正常高跳的状态
                m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
                // This shifts the world position, while the tweens in this sequence move local
                // positions.
                m_OCat.transform.position -= new Vector3(0f, 0.2f, 0f);

            }).AppendInterval(2f).AppendCallback(() =>
            {
                //猫落地
                m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
                // The cat lands at local x 2.4, the same x at which the Zhentou drop places its
                // item in world space.
                m_OCat.transform.DOLocalMove(new Vector3(2.4f, -2.4f, 0f), 1f).SetEase(Ease.InOutQuint);

            }).AppendInterval(1f).AppendCallback(() =>
             {
                 if (isZhenTouReady == false)
                 {
                     m_OCat.GetComponent<OBJCatController>().catFailGuizi();
                 }
                 else if (isZhenTouReady == true)
                 {

                 }

             }).AppendInterval(1f).AppendCallback(() =>
             {
                 if (isZhenTouReady == false)
                 {
                     GameManager.instance.GameLose(3, 2);
                 }
                 else if (isZhenTouReady == true)
                 {
                     // CatClicked reads this state. Re-enabling the collider and unlocking lets
                     // the player make that click.
                     m_OCat.GetComponent<OBJCatController>().mGameActorsState = OBJCatController.GameActorsState.ActorReadyToWin;
                     m_OCat.GetComponent<BoxCollider>().enabled = true;
                     this.GetComponent<DaysController>().GameUnLock();
                 }

             }).Play();
            return;
        }
        if (_obj01.name.Split('_')[0] == "Imageitem05Zhentou02" && _obj02.name == "OBJempty")
        {
            isZhenTouReady = true;
            // The item is not destroyed; it is left at a fixed world position and the game is
            // unlocked at once.
            _obj01.transform.position = new Vector3(2.4f, -2.8f, 2f);

            this.GetComponent<DaysController>().GameUnLock();
            return;
        }
        if ((_obj01.name.Split('_')[0] == "Imageitem08Maoliang" && _obj02.name == "OBJempty")
                    || (_obj01.name.Split('_')[0] == "Imageitem08Maoliang" && _obj02.name == "OBJCat") )
        {
            // Once the Zhentou item is placed, this drop is refused and the item goes back.
            if (isZhenTouReady)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
                {
                    NotificationCenter.DefaultCenter().PostNotification(_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                }).Play();
                return;
            }

            // Dog sequence: at 0.05 s the item moves to world (0,-4,2) and the dog walks for 3 s;
            // at 3.05 s the dog eats; at 4.05 s the item plays fullToEmpty, which needs a
            // tk2dSpriteAnimator on it; at 5.05 s the level is lost.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                Debug.Log("dog catoon");
                _obj01.transform.position = new Vector3(0f, -4f, 2f);

                m_Odog.transform.DOLocalMove(new Vector3(-2f, -3.3f, 0f), 3f);
            }).AppendInterval(3f).AppendCallback(() =>
            {
                m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogeat");
            }).AppendInterval(1f).AppendCallback(() =>
            {
                _obj01.GetComponent<tk2dSpriteAnimator>().Play("fullToEmpty");
                m_OCat.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
            }).AppendInterval(1f).AppendCallback(() => {
                GameManager.instance.GameLose(3, 1);

            }).Play();
            return;
        }
        else
        {
            //失败的拖拽回去
            //回去自动开始点击
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                // Catch-all for any pair not matched above.
                NotificationCenter.DefaultCenter().PostNotification(_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
            return;
        }
    }

    void CatClicked(Notification note)
    {
        // Only ActorReadyToWin and ActorsStayOnGuizi act; in any other state the click is ignored
        // and no lock is taken.
        if(m_OCat.GetComponent<OBJCatController>().mGameActorsState == OBJCatController.GameActorsState.ActorReadyToWin)
        {
            // girlDun is the animation this branch starts, so a second click during the winning
            // sequence returns here instead of running it again.
            if (m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDuanZheMaoLiang") || m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDun"))
            {//防止重复点击
                return;
            }
            //那么安装正常的逻辑进行处理
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() => {
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
                m_OActorGirl.transform.DOLocalMove(new Vector3(2f, -2.4f, 0f), 0.25f);
                // A negative x scale mirrors the girl horizontally; GameClear follows 1 s later.
                m_OActorGirl.transform.localScale = new Vector3(-1f, 1f, 1f);
            }).AppendInterval(1f).AppendCallback(() => {
                                //胜利
                GameManager.instance.GameClear();
            }).Play(); 
        }
        else if(m_OCat.GetComponent<OBJCatController>().mGameActorsState == OBJCatController.GameActorsState.ActorsStayOnGuizi)
        {
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() => {

                //女孩落下改状态
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
                //女孩走路
                m_OActorGirl.transform.DOLocalMove(new Vector3(2.9f, -1f, 0), 3f);
            }).AppendInterval(3f).AppendCallback(() => {
                //猫状态回正
                 m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
                //女孩跳跃接着
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlJump");
                // DOJump to her current target position makes three hops in place, 0.3 high, over
                // 2.5 s. The loss fires 3 s after that.
                m_OActorGirl.transform.DOJump(new Vector3(2.9f, -1f, 0f), 0.3f, 3, 2.5f);

            }).AppendInterval(3f).AppendCallback(() => {
                //成功条件失败
                GameManager.instance.GameLose(3, 3);
            }).Play();
        }
    }

    #endregion
}
