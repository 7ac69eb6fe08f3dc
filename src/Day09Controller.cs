/*
 * Runs the day-nine puzzle by reacting to notifications registered in Start. Item drops arrive in
 * onDragEventHandle: a hammer breaks the ice, and batteries fill the flashlight. When the switch
 * is off and the clock shows the right count, the door opens. While the switch is on, dragging the
 * flashlight moves a mask that steers the cat through four positions across the left, middle and
 * right scenes; this ends in a clear, or in a loss at one spot. mClassState is the shared progress
 * marker: ShouDianDragOn moves it forward one step at a time, and KaiguanTurnOn resets it to the
 * start.
 */
using UnityEngine;
using System;
using DG.Tweening;
using SETUtil;

public class Day09Controller : MonoBehaviour
{
    /// <summary>
    /// Tracks how far the cat has been led. Each drag step in ShouDianDragOn fires only from the
    /// state just before it, so the positions must be reached in order.
    /// </summary>
    public enum ClassState
    {
        catPos01 = 0,
        catPos02,
        catPos03,
        catPos04
    }

    /// <summary>
    /// Becomes true once the hammer animation on the ice has finished.
    /// </summary>
    private bool isLiefengReady;

    private bool isReadyToWin;

    private bool isCatReady;


    /// <summary>
    /// These objects are assigned in the inspector. Handlers call GetComponent on them, so each one
    /// must carry the component its handler reads; for example, m_shoudiantong needs
    /// OBJshoudiantongController and OBJCanPickUpActorController.
    /// </summary>
    [SerializeField, GameRichText]
    public GameObject m_OimageitemPackageController;

    [SerializeField, GameRichText]
    public GameObject m_OActorGirl;

    [SerializeField, GameRichText]
    public GameObject m_ODashu;

    [SerializeField, GameRichText]
    public GameObject m_OCat;

    [SerializeField, GameRichText]
    public GameObject m_Odog;

    [SerializeField, GameRichText]
    public GameObject m_footprint;

    [SerializeField, GameRichText]
    public GameObject m_Oclock;

    [SerializeField, GameRichText]
    public GameObject m_Oweibolu;

    [SerializeField, GameRichText]
    public GameObject m_gameCamera;

    [SerializeField, GameRichText]
    public GameObject m_fadianji;

    /// <summary>
    /// The flashlight mask. Its localPosition is compared against fixed points to decide when the
    /// cat moves, and ShouDianDragEnd parks it off to the side.
    /// </summary>
    [SerializeField, GameRichText]
    public GameObject m_uiShoudiantongMengban;

    [SerializeField, GameRichText]
    public GameObject m_kaiguan;

    [SerializeField, GameRichText]
    public GameObject m_shoudiantong;

    [SerializeField, GameRichText]
    public GameObject m_guizi;

    [SerializeField, GameRichText]
    public GameObject m_ODoor;

    public ClassState mClassState;

    // Use this for initialization
    void Start()
    {

        // Each name registered here matches a handler method below that takes a Notification.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");

        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");//场景切换事件

        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragOn");//手电筒拖拽事件（On)0
        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragEnd");//手电筒拖拽事件（On)1

        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOn");//开关打开事件（On)

        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOff");//开关关上事件（On)

        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianTongClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "onTimeClicked");

        // Each play starts with the cat at its first position.
        mClassState = ClassState.catPos01;
    }

    private void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");

        // Only the right and middle scenes are logged; the left scene does nothing here.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene");
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //处理日间游戏内物体碰撞事件，根据物体类型、碰撞方式、ID执行不同的逻辑和操作
    private void onDragEventHandle(Notification note)
    {
        // selfOBJ is the dragged item image and otherOBJ is the object it landed on. Item names
        // are compared only up to the first '_', so "Imageitem16Chuizi_2" still matches
        // "Imageitem16Chuizi".
        GameObject imageObj = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log(" the image is :" + imageObj.name);
        Debug.Log(" the obj is :" + obj.name);

        //使用锤子砸碎冰锥
        if (imageObj.name.Split('_')[0] == "Imageitem16Chuizi" && obj.name == "OBJLiefeng")
        {
            Debug.Log("Imageitem16Chuizi");
            // The hammer snaps to a fixed world spot beside the ice, then tilts to 45 degrees over
            // 0.5 s before the swing.
            imageObj.transform.position = new Vector3(-3.632766f, 2.989798f, 2f);

            imageObj.transform.DORotate(new Vector3(0, 0, 45f), 0.5f);

            //执行敲击冰凌动画
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(
                    () =>
                    {
                        imageObj.transform.DORotate(new Vector3(0, 0, -15), 0.15f);
                    }

            ).AppendInterval(0.15f).AppendCallback(
                    () =>
                    {
                        // This runs at 0.65 s: a 0.5 s tilt, then a 0.15 s swing to -15 degrees.
                        // Only then does the ice play its animation, the hammer get destroyed and
                        // the flag get set.
                        SoundManager.instance.effect_LieFeng();
                        obj.GetComponent<tk2dSpriteAnimator>().Play("liefeng");
                        Destroy(imageObj);
                        isLiefengReady = true;
                    }
            ).Play();
        }

        //为手电筒装载电池
        else if (imageObj.name.Split('_')[0] == "Imageitem18Dianchi02" && obj.name == "Imageitem17Shoudiantong" || imageObj.name.Split('_')[0] == "Imageitem18Dianchi" && obj.name == "Imageitem17Shoudiantong")
        {
            // Either battery variant counts when dropped on the flashlight, and each drop consumes
            // the item.
            Debug.Log("电池装到手电筒");

            m_shoudiantong.GetComponent<OBJshoudiantongController>().loadedBatteryNum++;

            SoundManager.instance.effect_YouxijiBtn();

            Destroy(imageObj);

            // Pickup turns on only when the count is exactly 2. The first battery brings it to 1
            // and nothing happens; the second brings it to 2 and enables pickup.
            if (m_shoudiantong.GetComponent<OBJshoudiantongController>().loadedBatteryNum == 2)
            {
                m_shoudiantong.GetComponent<OBJCanPickUpActorController>().enabled = true;
            }

        }
        //触发强行指导
        else
        {
            // Any other drop is posted back as "onClicked" on the item's RectTransform after 0.05
            // s, so it is handled as a tap instead of a use.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(
                     () =>
                     {
                         NotificationCenter.DefaultCenter().PostNotification(imageObj.gameObject.GetComponent<RectTransform>(), "onClicked");
                     }
             ).Play();
        }
    }

    private void CatClicked(Notification note)
    {
    }

    private void onTimeClicked(Notification note)
    {
        // The door opens only when the clock's clickedTimes equals -891 and the switch is off. At
        // the same time, m_ODashu moves to a fixed local position.
        if (m_Oclock.GetComponent<clockController>().clickedTimes == -891 && m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOff)
        {
            m_ODoor.GetComponent<BoxCollider>().enabled = true;
            m_ODoor.GetComponent<OBJdoorController>().hitObjState();

            m_ODashu.transform.localPosition = new Vector3(-17, -1.5f, 0f);
        }

    }

    private void ShouDianTongClicked(Notification note)
    {
        // Clicking the flashlight shows a tip until both batteries are loaded.
        if (m_shoudiantong.GetComponent<OBJshoudiantongController>().loadedBatteryNum != 2)
        {
            GameManager.instance.GameTips(LocalizationManager.GetInstance.GetValue("day09Battery"));
        }
    }

    private void DashuClicked(Notification note)
    {
    }

    private void ShouDianDragOn(Notification note)
    {
        Debug.Log(note.sender.name);

        // The mask follows the dragged flashlight, 3 world units above it.
        m_uiShoudiantongMengban.transform.position = note.sender.transform.position + new Vector3(0, 3f, 0);

        // With the switch off, the dragged sender is hidden, and the cat logic below is skipped
        // because it requires StateOn.
        if (m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOff)
        {
            note.sender.gameObject.SetActive(false);
        }


        if (m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOn)
        {

            // The loss check comes before the cat steps. It fires within 10 local units of
            // (-63.74, 24.56), in the left scene, with the clock at -891.
            float distance03 = 10;

            if (GetDistance(m_uiShoudiantongMengban.transform.localPosition, new Vector2(-63.73679f, 24.55791f)) <= distance03 && m_Oclock.GetComponent<clockController>().clickedTimes == -891 && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
            {

                // Removing these observers stops further drag events, so the loss cannot fire
                // twice. It also removes DaysController's "addOBJtoDayScene" observer.
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragOn");
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragEnd");
                NotificationCenter.DefaultCenter().RemoveObserver(GetComponent<DaysController>(), "addOBJtoDayScene");


                Debug.Log("gamelose 9-1");
                GameManager.instance.GameLose(9, 1);//9-1失败
                return;
            }




            float distance01 = 25;

            // Input is locked before any step is tested. Each matching step unlocks it again in
            // its tween completion.
            GetComponent<DaysController>().GameLock();

            //监测猫是否到了 058 点
            if (GetDistance(m_uiShoudiantongMengban.transform.localPosition, new Vector2(58.07011f, -94.30815f)) <= distance01 && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene && mClassState == ClassState.catPos01)
            {
                // The first step needs the left scene and catPos01, with the mask within 25 units
                // of (58.07, -94.31). For example, a mask at (70, -90) gives dx 11.93 and dy 4.31,
                // a distance of about 12.7, which matches. The state changes at once, so drag
                // events during the 0.5 s wait and 1.5 s run cannot start the step again.
                Debug.Log("Cat Run to 02");

                mClassState = ClassState.catPos02;

                DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
                {
                    m_OCat.GetComponent<OBJCatController>().catRun();

                    m_OCat.transform.DOMove(new Vector3(0.5f, 0, 2f), 1.5f).OnComplete(
                        () =>
                        {
                            m_OCat.GetComponent<OBJCatController>().play01();

                            // Once the cat lands, it goes back to sorting order 1; it is raised to
                            // 3 only while running in the later steps.
                            m_OCat.GetComponent<tk2dSprite>().SortingOrder = 1;

                            GetComponent<DaysController>().GameUnLock();
                        }
                    );

                }
                ).Play();



            }
            else if (GetDistance(m_uiShoudiantongMengban.transform.localPosition, new Vector2(10f, -6f)) <= distance01 && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene && mClassState == ClassState.catPos02)
            {
                // The second step needs the middle scene and catPos02, with the mask within 25
                // units of (10, -6).
                Debug.Log("Cat Run to 03");

                mClassState = ClassState.catPos03;

                m_OCat.GetComponent<tk2dSprite>().SortingOrder = 3;

                GetComponent<DaysController>().GameLock();


                DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
                {
                    m_OCat.GetComponent<OBJCatController>().catRun();

                    m_OCat.transform.DOMove(new Vector3(11.15136f, -1.370427f, 2f), 1.5f).OnComplete(
                        () =>
                        {
                            m_OCat.GetComponent<OBJCatController>().play01();

                            m_OCat.GetComponent<tk2dSprite>().SortingOrder = 1;

                            GetComponent<DaysController>().GameUnLock();
                        }
                    );

                }
                ).Play();
            }

            else if (GetDistance(m_uiShoudiantongMengban.transform.localPosition, new Vector2(-84.21698f, -34.91258f)) <= distance01 && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene && mClassState == ClassState.catPos03)
            {

                // The third step needs the right scene and the cabinet open. If the cabinet is
                // closed, the method returns with the state unchanged, so a later drag can try
                // again.
                if (m_guizi.GetComponent<OBJguiziController>().mGuiziState == OBJguiziController.GuiziState.guizi_Closed)
                {
                    return;
                }

                Debug.Log("Cat Run to 04");

                mClassState = ClassState.catPos04;

                m_OCat.GetComponent<tk2dSprite>().SortingOrder = 3;

                GetComponent<DaysController>().GameLock();

                DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
                {
                    m_OCat.GetComponent<OBJCatController>().catRun();

                    // Flipping the x scale turns the cat around for this run; KaiguanTurnOn
                    // restores the scale to (1, 1, 1).
                    m_OCat.transform.localScale = new Vector3(-1f, 1f, 1f);

                    m_OCat.transform.DOMove(new Vector3(-1.9f, 0.8f, 0f), 1.5f).OnComplete(
                        () =>
                        {
                            m_OCat.GetComponent<OBJCatController>().play01();

                            m_OCat.GetComponent<tk2dSprite>().SortingOrder = 3;

                            GetComponent<DaysController>().GameUnLock();
                        }
                    );

                }
                ).Play();

            }

            else if (GetDistance(m_uiShoudiantongMengban.transform.localPosition, new Vector2(-47, 20)) <= distance01 - 10 && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene && mClassState == ClassState.catPos04)
            {
                // The last step uses a tighter radius of distance01 - 10 = 15 around (-47, 20), in
                // the middle scene at catPos04. The cat sits, drag handling stops, and the day
                // clears after 1 s.
                m_OCat.GetComponent<OBJCatController>().catsitdown();
                SoundManager.instance.effect_CatHappy();
                //中止对shoudiangtong处理
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragOn");
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragEnd");
                NotificationCenter.DefaultCenter().RemoveObserver(GetComponent<DaysController>(), "addOBJtoDayScene");

                GetComponent<DaysController>().GameLock();

                DOTween.Sequence().AppendInterval(1).AppendCallback(() =>
                {
                    GameManager.instance.GameClear();
                }
                ).Play();
            }
        }
    }

    private void ShouDianDragEnd(Notification note)
    {
        Debug.Log(note.sender.name);

        // When the drag ends, the mask is parked at local (0, -330).
        m_uiShoudiantongMengban.transform.localPosition = new Vector3(0, -330f, 0);
    }

    private double GetDistance(Vector2 startPoint, Vector2 endPoint)
    {
        // This is the straight-line distance between two points; for example, (0, 0) to (3, 4)
        // gives 5.
        var xDistance = Math.Abs(endPoint.x - startPoint.x);
        var yDistance = Math.Abs(endPoint.y - startPoint.y);
        var distance = Math.Sqrt(xDistance * xDistance + yDistance * yDistance);
        return (float)distance;
    }

    private void KaiguanTurnOn(Notification note)
    {
        Debug.Log("KaiguanTurnOn");
        
        // Turning the switch on resets the cat's position, state, facing and sleep pose, so the
        // chase restarts from the first step each time.
        m_OCat.transform.localPosition = new Vector3(0f, -30f, 0);

        mClassState = ClassState.catPos01;

        m_OCat.transform.localScale = new Vector3(1f, 1f, 1f);

        m_OCat.GetComponent<OBJCatController>().catsleep();
    }

    private void KaiguanTurnOff(Notification note)
    {
        Debug.Log("KaiguanTurnOff");

        // Turning the switch off locks input, then moves the cat to (-12, -4) after 0.5 s before
        // unlocking.
        GetComponent<DaysController>().GameLock();

        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(
               () =>
               {
                   m_OCat.transform.localPosition = new Vector3(-12, -4, 0);

                   GetComponent<DaysController>().GameUnLock();
               }

       ).Play();

    }


}
