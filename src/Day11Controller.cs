/*
 * Runs one level's scene by reacting to notifications from the NotificationCenter. Dragging an
 * item onto an object, clicking the cat, clicking the cabinet or changing the camera scene each
 * reach the handler with the matching name. The drag handler picks an outcome from the item's name
 * prefix and the target's name. Each outcome locks the game through DaysController and plays a
 * timed DOTween sequence that ends in a loss, a clear, or an unlock. The cabinet handler keeps the
 * third mushroom pickable only while the cabinet is open.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Day11Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;
    public GameObject m_footprint;
    public GameObject m_Oclock;
    public GameObject m_Oweibolu;
    public GameObject m_gameCamera;
    public GameObject m_fadianji;
    public GameObject m_uiShoudiantongMengban;
    public GameObject m_kaiguan;
    /// <summary>
    /// Mushroom object whose BoxCollider is switched on and off to follow the cabinet's open or
    /// closed state.
    /// </summary>
    public GameObject m_Item19mogu03;
    /// <summary>
    /// Cabinet whose OBJguiziCanCloseController state is read each time the cabinet is clicked.
    /// </summary>
    public GameObject m_guizi;
    // Use this for initialization
    void Start()
    {
        // Each name registered here matches a handler method on this class.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        //拖拽事件
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "onOBJGuiziClicked");
        GetComponent<DaysController>().setLeftBtnDisable();
        // The mushroom starts unclickable; onOBJGuiziClicked enables it only when the cabinet is
        // found not closed.
        m_Item19mogu03.GetComponent<BoxCollider>().enabled = false;
    }

    private void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // The sender must carry a gameCameraController. Its scene state decides whether the left
        // arrow button is usable.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene");
            GetComponent<DaysController>().setLeftBtnEnable();
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
            // In the middle scene the left button follows isArrowBtnReady. In the right scene it
            // is always enabled.
            if(isArrowBtnReady){
                GetComponent<DaysController>().setLeftBtnEnable();
                }
                else if(!isArrowBtnReady){
                    GetComponent<DaysController>().setLeftBtnDisable();
                }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Read only by SceneChange, to decide whether the left button is enabled in the middle scene.
    /// </summary>
    private bool isArrowBtnReady;

    /// <summary>
    /// The sender's OBJColliderEventHandle supplies the dragged image item and the object it was
    /// dropped on. Each branch compares the item's name up to the first underscore, so
    /// "Imageitem16Chuizi_2" matches "Imageitem16Chuizi", and a name with no underscore is compared
    /// whole.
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


        if (imageItemOBJToBeDisappear.name.Split('_')[0] == "Imageitem16Chuizi" && otherOBJ.name == "OBJLiefeng")
        {
            Debug.Log("Imageitem16Chuizi");
            // The hammer is snapped to a fixed world position over the crack before it swings.
            imageItemOBJToBeDisappear.transform.position = new Vector3(-3.632766F, 2.989798F, 2F);
            imageItemOBJToBeDisappear.transform.DORotate(new Vector3(0, 0, 45), 0.5f);
            // The game stays locked for the whole swing and is unlocked only in the last callback.
            // Timeline: tilt to 45 degrees over 0.5s, swing to -15 at 0.5s, hit at 0.65s, item
            // shown and unlock at 0.75s.
            GetComponent<DaysController>().GameLock();
            Sequence seqRotate = DOTween.Sequence();
            seqRotate.AppendInterval(0.5f);
            seqRotate.AppendCallback(() =>
            {
                imageItemOBJToBeDisappear.transform.DORotate(new Vector3(0, 0, -15), 0.15f);
            });
            seqRotate.AppendInterval(0.15f);
            seqRotate.AppendCallback(() =>
            {
                SoundManager.instance.effect_LieFeng();
                otherOBJ.GetComponent<tk2dSpriteAnimator>().Play("liefeng");
                // The hammer is destroyed at the moment of the hit, so later callbacks must not
                // touch it.
                Destroy(imageItemOBJToBeDisappear);
            });
            seqRotate.AppendInterval(0.1f);
            seqRotate.AppendCallback(() =>
            {
                otherOBJ.GetComponent<OBJliefengController>().setItemVisiable();
                GetComponent<DaysController>().GameUnLock();
            });
            seqRotate.Play();
        }
        else if (imageItemOBJToBeDisappear.name.Split('_')[0] == "Imageitem19mogu01"
        && otherOBJ.name == "OBJActorGirl")
        {
            Debug.Log("第一种蘑菇逻辑");

            Destroy(imageItemOBJToBeDisappear);
            // None of the mushroom branches unlock the game; each ends in a loss or a clear.
            m_OActorGirl.transform.DORotate(new Vector3(0, 0, -90), 0.8f).SetEase(Ease.InSine);
            GetComponent<DaysController>().GameLock();
            Sequence seqRotate = DOTween.Sequence();

            // The 1.5s wait lets the 0.8s tilt of the girl finish before loss 11-1 is reported.
            seqRotate.AppendInterval(1.5f);
            seqRotate.AppendCallback(() =>
            {
                Debug.Log("gamelose 11-1");
                GameManager.instance.GameLose(11, 1);
            });
            seqRotate.Play();
        }
        else if (imageItemOBJToBeDisappear.name.Split('_')[0] == "Imageitem19mogu02" &&
        otherOBJ.name == "OBJActorGirl")
        {

            Debug.Log("第二种蘑菇逻辑");
            Destroy(imageItemOBJToBeDisappear);
            // The negative x scale mirrors the girl while shrinking her to half size.
            m_OActorGirl.transform.DOScale(new Vector3(-0.5f, 0.5f, 0.5f), 0.8f).SetEase(Ease.InSine);
            GetComponent<DaysController>().GameLock();
            Sequence seqRotate = DOTween.Sequence();

            seqRotate.AppendInterval(1.5f);
            seqRotate.AppendCallback(() =>
            {
                Debug.Log("gamelose 11-2");
                GameManager.instance.GameLose(11, 2);
            });
            seqRotate.Play();
        }
        else if (imageItemOBJToBeDisappear.name.Split('_')[0] == "Imageitem19mogu03" && otherOBJ.name == "OBJActorGirl")
        {
            Debug.Log("Win");
            Destroy(imageItemOBJToBeDisappear);
            // The girl is mirrored and enlarged to 1.4. At 1.5s the cat sits down and the level is
            // cleared, which makes this the only winning mushroom.
            m_OActorGirl.transform.DOScale(new Vector3(-1.4f, 1.4f, 1.4f), 0.8f).SetEase(Ease.InSine);

            GetComponent<DaysController>().GameLock();
            Sequence seqRotate = DOTween.Sequence();

            seqRotate.AppendInterval(1.5f);
            seqRotate.AppendCallback(() =>
            {
                m_OCat.GetComponent<OBJCatController>().catsitdown();
                GameManager.instance.GameClear();
            });
            seqRotate.Play();
        }
        else if (imageItemOBJToBeDisappear.name.Split('_')[0] == "Imageitem19mogu04" && otherOBJ.name == "OBJActorGirl")
        {
            Debug.Log("第四种蘑菇逻辑");
            Destroy(imageItemOBJToBeDisappear);
            GetComponent<DaysController>().GameLock();
            // Child 1 of the girl is shown and its first four children are grown to 1.5 over 0.8s.
            // These GetChild indices depend on the girl's hierarchy order.
            m_OActorGirl.transform.GetChild(1).gameObject.SetActive(true);
            m_OActorGirl.transform.GetChild(1).GetChild(0).DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.8f).SetEase(Ease.InSine);
            m_OActorGirl.transform.GetChild(1).GetChild(1).DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.8f).SetEase(Ease.InSine);
            m_OActorGirl.transform.GetChild(1).GetChild(2).DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.8f).SetEase(Ease.InSine);
            m_OActorGirl.transform.GetChild(1).GetChild(3).DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.8f).SetEase(Ease.InSine);
            // The 0.9s delay starts the tilt after the growth ends. The tilt finishes at 1.7s,
            // before loss 11-3 at 2.5s.
            m_OActorGirl.transform.DORotate(new Vector3(0, 0, -90), 0.8f).SetEase(Ease.InSine).SetDelay(0.9f);
            Sequence seqRotate = DOTween.Sequence();

            seqRotate.AppendInterval(2.5f);
            seqRotate.AppendCallback(() =>
            {
                Debug.Log("gamelose 11-3");
                GameManager.instance.GameLose(11, 3);
            });
            seqRotate.Play();
        }
        else
        {
            // Any other item and target pair is not consumed. After 0.05s the item's own onClicked
            // notification is posted with its RectTransform as sender.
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




    /// <summary>
    /// Clicking the cat always loses. The girl plays her jump animation and makes two 0.3-high hops
    /// in place over 1.5s, then loss 11-4 is reported.
    /// </summary>
    private void CatClicked(Notification note)
    {
        GetComponent<DaysController>().GameLock();
        m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlJump");
        m_OActorGirl.transform.DOJump(
    m_OActorGirl.transform.position, 0.3f, 2, 1.5f, false).OnComplete(() =>
    {
        Debug.Log("gamelose 11-4");
        GameManager.instance.GameLose(11, 4);
    });

    }

    private void onOBJGuiziClicked(Notification note)
    {
        // Unity's null test is also true once the mushroom has been destroyed, so clicks after
        // that are ignored.
        if (m_Item19mogu03 == null)
        {
            return;
        }
        // Closed cabinet means no collider, so the mushroom inside cannot be clicked. Any other
        // cabinet state makes it clickable.
        if (m_guizi.GetComponent<OBJguiziCanCloseController>().mGuiziState ==
        OBJguiziCanCloseController.GuiziState.guizi_Closed)
        {
            m_Item19mogu03.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Item19mogu03.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
