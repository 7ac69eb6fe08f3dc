/*
 * Runs the day-ten puzzle from notifications. Scene changes turn the left arrow button on or off,
 * and onDragEventHandle handles item drops. Those drops cover the arrow item, the remote on the
 * TV, and the teasing stick on OBJdashu (a loss) or on the cat (a clear). isArrowBtnReady is the
 * shared flag: the left button starts disabled, and entering the middle scene enables it only once
 * the flag is set.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 第自然日10的游戏内置逻辑，请把这个挂载到对应的日间游戏根节点上
/// </summary>
public class Day10Controller : MonoBehaviour {
    
    //公共变量定义内容，一般将页面上的物体对象定义为公共属性[SerializeField, GameRichText]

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

    [SerializeField, GameRichText]
    public GameObject m_uiShoudiantongMengban;

    [SerializeField, GameRichText]
    public GameObject m_kaiguan;

    /// <summary>
    /// Set when the arrow item is used, and read by SceneChange.
    /// </summary>
    private bool isArrowBtnReady;


    // Use this for initialization
    void Start () {
        
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");

        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");//场景切换事件


        // The left button stays off until the arrow item is used or the right scene is entered.
        GetComponent<DaysController>().setLeftBtnDisable();
    }

    private void SceneChange(Notification note) {
        Debug.Log("SceneChange");

        // Entering the right scene always enables the left button, and the middle scene follows
        // the flag. The left scene changes nothing.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene");

            GetComponent<DaysController>().setLeftBtnEnable();
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
            if (isArrowBtnReady)
            {
                GetComponent<DaysController>().setLeftBtnEnable();
            }
            else if (isArrowBtnReady == false) {
                GetComponent<DaysController>().setLeftBtnDisable();
            }
        }
    }

	// Update is called once per frame
	void Update () {

    }

    //处理日间游戏内物体碰撞事件，根据物体类型、碰撞方式、ID执行不同的逻辑和操作
    private void onDragEventHandle(Notification note) {

        // As on day nine, obj01 is the dragged item, and names match only up to the first '_'.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);
        
        //获取游戏道具：箭头按键
        if (obj01.name.Split('_')[0] == "Imageitem14Arrow" && obj02.name == "OBJempty") {
            // Using the arrow item enables the left button, consumes the item and sets the flag
            // for later middle-scene visits.
            GetComponent<DaysController>().setLeftBtnEnable();
            Destroy(obj01);
            isArrowBtnReady = true;
            SoundManager.instance.effect_btnSource();
        }
        //获取游戏道具：遥控器，装载到电视机
        else if (obj01.name.Split('_')[0] == "Imageitem20yaokongqi" && obj02.name == "OBJdianshiji")
        {
            // The remote changes the TV's state but is not destroyed; it is posted back as
            // "onClicked" after 0.05 s.
            obj02.GetComponent<OBJdianshiController>().hitObjState();


            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(
                     () =>
                     {
                         NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                     }
             ).Play();

        }
        else if (obj01.name.Split('_')[0] == "Imageitem07doumaobang" && obj02.name == "OBJdashu")
        {

            // The stick on OBJdashu plays its animation and consumes the item. Input is then
            // locked, and the day is lost 10-1 after 1.5 s.
            obj02.GetComponent<OBJdashuController>().playDashuchuangdixia();
            SoundManager.instance.effect_manlaugh();
            Destroy(obj01);

            GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(1.5f).AppendCallback(
                () =>
                {
                    Debug.Log("gamelose 10-1");
                    GameManager.instance.GameLose(10, 1);
                }
            ).Play();
        }
        else if (obj01.name.Split('_')[0] == "Imageitem07doumaobang" && obj02.name == "OBJCat")
        {


            // The stick on the cat follows a timeline. At 0.1 s the girl walks to (-16, -3) over 2
            // s. At 2.1 s she switches animation and moves to (-14.74, -3) over 0.25 s. At 3.1 s
            // the day clears.
            obj02.GetComponent<OBJCatController>().play01();
            Destroy(obj01);


            GetComponent<DaysController>().GameLock();

            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(
                    ()=> {
                        m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
                        m_OActorGirl.transform.DOLocalMove(new Vector3(-16, -3, 0), 2f);
                    }
            ).AppendInterval(2).AppendCallback(
                    () => {
                        m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
                        m_OActorGirl.transform.DOLocalMove(new Vector3(-14.74f, -3, 0), 0.25f);
                    }
            ).AppendInterval(1).AppendCallback(
                    () => {
                        GameManager.instance.GameClear();
                    }
            ).Play();

        }
        //触发强行指导
        else
        {
            // Any other drop is posted back as "onClicked" on the item after 0.05 s.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(
                     () =>
                     {
                         NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                     }
             ).Play();

        }
    }



    private void CatClicked(Notification note)
    {
    }

    private void DashuClicked(Notification note)
    {
    }

}
