/*
 * Runs a level built around three-of-a-kind line items, with both arrow buttons disabled from the
 * start. ThreeSameHandle reads which content the completed line held and runs one result method.
 * Dog, bear and bomb results lock the game and end in a numbered loss. The cat result moves the
 * cat, sets its state to ActorReadyToWin and unlocks the game. CatClicked checks that state, so a
 * cat click clears the level only after the cat line was completed. Drops of dragged items are
 * never consumed here.
 */
using DG.Tweening;
using UnityEngine;

public class Day12Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;
    public GameObject m_footprint;
    /// <summary>
    /// Food bowl that result_dog moves into view and empties.
    /// </summary>
    public GameObject m_maoliang;
    public GameObject m_Oweibolu;
    /// <summary>
    /// Bomb that result_bomb moves into view and sets off.
    /// </summary>
    public GameObject m_bomb;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        //拖拽事件
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");

        //三个一样的条幅消失
        NotificationCenter.DefaultCenter().AddObserver(this, "ThreeSameHandle");
        GetComponent<DaysController>().setLeftBtnDisable();
        GetComponent<DaysController>().setRightBtnDisable();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void ThreeSameHandle(Notification note)
    {
        // The sender must carry a LineItemController. Any content not listed falls to default and
        // does nothing.
        switch (note.sender.gameObject.GetComponent<LineItemController>().m_itemContent)
        {
            case LineItemController.ItemContent.itemCat:
                Debug.Log("itemCat");
                result_cat();
                break;
            case LineItemController.ItemContent.itemDog:
                Debug.Log("itemDog");
                result_dog();
                break;
            case LineItemController.ItemContent.itemDashu:
                Debug.Log("itemDashu");
                result_dashu();
                break;
            case LineItemController.ItemContent.itemBomb:
                Debug.Log("itemBomb");
                result_bomb();
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// No drop has an effect in this level. After 0.05s the dragged item's onClicked notification
    /// is posted with its RectTransform as sender.
    /// </summary>
    private void onDragEventHandle(Notification note)
    {
        //定义所选中的ImageItem和物体
        GameObject imageItemOBJToBeDisappear =
        note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject otherOBJ =
        note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + imageItemOBJToBeDisappear.name);
        Debug.Log(" the obj is :" + otherOBJ.name);

        {
            Sequence btnpeek = DOTween.Sequence();
            btnpeek.AppendInterval(0.05f);
            btnpeek.AppendCallback(() =>
            {
                //拖动道具的点击事件
                NotificationCenter.DefaultCenter().PostNotification(imageItemOBJToBeDisappear.gameObject.GetComponent<RectTransform>(), "onClicked");
            });
            btnpeek.Play();
        }
    }




    private void CatClicked(Notification note)
    {
        // A click before result_cat has set ActorReadyToWin is ignored.
        if (m_OCat.GetComponent<OBJCatController>().mGameActorsState ==
                                    OBJCatController.GameActorsState.ActorReadyToWin)
        {
            GetComponent<DaysController>().GameLock();
            Sequence seqRotate = DOTween.Sequence();
            seqRotate.AppendInterval(0.01f);
            seqRotate.AppendCallback(() =>
            {
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
                // The girl crouches, slides to a fixed local position in 0.25s and has her scale
                // reset to 1. The level is cleared at about 1.01s.
                m_OActorGirl.transform.DOLocalMove(new Vector3(0.6189114f, -3.14276f, 0), 0.25f);
                m_OActorGirl.transform.localScale = new Vector3(1f, 1f, 1f);
            });
            seqRotate.AppendInterval(1f);
            seqRotate.AppendCallback(() =>
            {
                GameManager.instance.GameClear();
            });
            seqRotate.Play();
        }

    }
    private void result_bomb()
    {
        // Timeline: the bomb is placed at 0.05s, explodes at 1.05s with a 0.5s elastic growth to
        // twice size, and loss 12-1 is reported at 2.05s.
        GetComponent<DaysController>().GameLock();
        Sequence seqRotate = DOTween.Sequence();
        seqRotate.AppendInterval(0.05f);
        seqRotate.AppendCallback(() =>
        {
            m_bomb.transform.position = new Vector3(0f, -3.28f, 2f);
        });
        seqRotate.AppendInterval(1f);
        seqRotate.AppendCallback(() =>
        {
            m_bomb.GetComponent<OBJbombController>().playBomb();
            DOTween.To(() => m_bomb.transform.localScale, x => m_bomb.transform.localScale = x,
             new Vector3(2, 2, 1), 0.5f).SetEase(Ease.InOutElastic)
            .SetLoops(1, LoopType.Yoyo);
            SoundManager.instance.effect_Bomb();
        });

        seqRotate.AppendInterval(1f);
        seqRotate.AppendCallback(() =>
        {
            Debug.Log("gamelose 12-1");
            GameManager.instance.GameLose(12, 1);
        });
        seqRotate.Play();

    }
    private void result_cat()
    {
        GetComponent<DaysController>().GameLock();
        Sequence seqRotate = DOTween.Sequence();
        seqRotate.AppendInterval(0.05f);
        seqRotate.AppendCallback(() =>
        {
            // The cat runs for 2s to its local target. The wait below matches that run, so the
            // state change and unlock come only after it arrives.
            m_OCat.GetComponent<OBJCatController>().catRun();
            m_OCat.transform.DOLocalMove(new Vector3(0f, -3.6f, 0f), 2f);
        });
        seqRotate.AppendInterval(2f);
        seqRotate.AppendCallback(() =>
        {
            m_OCat.GetComponent<OBJCatController>().play01();
            m_OCat.GetComponent<OBJCatController>().mGameActorsState =
            OBJCatController.GameActorsState.ActorReadyToWin;
            // Unlocking is what lets the next cat click reach the winning path in CatClicked.
            GetComponent<DaysController>().GameUnLock();
        });
        seqRotate.Play();
    }
    private void result_dashu()
    {
        // The bear animation starts before the lock, and loss 12-2 follows 2.5s later.
        m_ODashu.GetComponent<OBJdashuController>().playShow();
        GetComponent<DaysController>().GameLock();
        Sequence seqRotate = DOTween.Sequence();
        seqRotate.AppendInterval(2.5f);
        seqRotate.AppendCallback(() =>
        {
            Debug.Log("gamelose 12-2");
            GameManager.instance.GameLose(12, 2);
        });
        seqRotate.Play();
    }
    private void result_dog()
    {
        GetComponent<DaysController>().GameLock();
        Sequence seqRotate = DOTween.Sequence();
        seqRotate.AppendInterval(0.05f);
        seqRotate.AppendCallback(() =>
        {
            Debug.Log("dog catoon");
            // The bowl is placed at 0.05s and the dog walks to it over 3s. It eats at 3.05s, the
            // bowl empties and the cat goes onto the cabinet at 4.05s, and loss 12-3 is reported
            // at 5.05s.
            m_maoliang.transform.position = new Vector3(0f, -4f, 2f);
            m_Odog.transform.DOLocalMove(new Vector3(-2, -3.3f, 0), 3f);
        });
        seqRotate.AppendInterval(3f);
        seqRotate.AppendCallback(() =>
        {
            m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogeat");
        });
        seqRotate.AppendInterval(1f);
        seqRotate.AppendCallback(() =>
        {
            m_maoliang.GetComponent<tk2dSpriteAnimator>().Play("fullToEmpty");
            m_OCat.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
        });
        seqRotate.AppendInterval(1f);
        seqRotate.AppendCallback(() =>
        {
            Debug.Log("gamelose 12-3");
            GameManager.instance.GameLose(12, 3);
        });
        seqRotate.Play();
    }
}
