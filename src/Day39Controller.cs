/*
 * A level controller that reacts to messages from the notification center and to items dragged
 * from the inventory onto scene objects, and ends the level with GameClear or a numbered GameLose.
 * Drag handling matches an item by the part of its name before the first underscore and a target
 * by its full name, then runs DOTween sequences. Every path that ends the level calls
 * DaysController.GameLock first, so input stays locked while the timed animations play.
 * isJiaodaiUsed and zhituanNum carry state between notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day39Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;//背包的控制器
    public GameObject m_OActorGirl;//女孩
    public GameObject m_ODashu;//大叔
    public GameObject m_OCat;//猫
    public GameObject m_gameCamera;//相机

    public GameObject m_guizi;//柜子
    public GameObject m_guangshu;
    public GameObject m_box;//盒子

    /// <summary>
    /// Set to true only when the tape item is dropped on OBJdashu; from then on DashuClicked
    /// returns at once and the 39-1 loss can no longer happen.
    /// </summary>
    public bool isJiaodaiUsed = false;

    public GameObject m_Imageitem12book02;

    public GameObject m_OBJUFO;
    public GameObject m_bomb;//炸弹
    public GameObject m_mogu01;

    public GameObject m_BigZhiTuan;
    /// <summary>
    /// Counts paper-ball items whose upward flight has finished; the third one starts the 39-5
    /// loss.
    /// </summary>
    int zhituanNum = 0;


	void Start ()
    {
        //初始化观察者
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this,"onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this,"MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "DoorClicked");

        // Fades the light sprite's color toward pale yellow at alpha 0.1 over 1 s, and an infinite
        // Yoyo loop (-1) makes it pulse back and forth for as long as the object lives.
        DOTween.To(() => { return m_guangshu.GetComponent<SpriteRenderer>().color; }, x => m_guangshu.GetComponent<SpriteRenderer>().color = x, new Color(1.0f, 1.0f, 0.5f, 0.1f), 1.0f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Only reacts while the tape has not been given; it plays the show animation, locks the game
    /// and reports loss 39-1 after 2.5 s.
    /// </summary>
    void DashuClicked(Notification note)
    {
        if (isJiaodaiUsed)
            return;

        note.sender.GetComponent<OBJdashuController>().playShow();
        // The observer is removed before the 2.5 s wait, so a second click during the wait cannot
        // schedule a second GameLose.
        NotificationCenter.DefaultCenter().RemoveObserver(this, "DashuClicked");
        this.GetComponent<DaysController>().GameLock();
        DOTween.Sequence().AppendInterval(2.5f).AppendCallback(() =>
                   {
                       Debug.Log("gamelose 39-1");
                       GameManager.instance.GameLose(39, 1);
                   }).Play();
    }

    void DoorClicked(Notification note)
    {

    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // The camera that sent the message is asked for its scene state up to three times, and
        // every branch only writes a log line.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            //右场景
            Debug.Log("rightScene");
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
        {
            Debug.Log("leftScene");
        }
    }

    void Update ()
    {
	}

    void onDragEventHandle(Notification note)
    {
        // The sender carries an OBJColliderEventHandle: selfOBJ is the dragged item and otherOBJ
        // is the object it was dropped on.
        GameObject image = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + image.name);
        Debug.Log(" the obj is :" + obj.name);

        // Branches are tested in order and the first match wins; for example
        // "Imageitem30Jiaodai_2" splits to "Imageitem30Jiaodai", so any suffixed copy matches the
        // same case.
        if (image.name.Split('_')[0] == "Imageitem30Jiaodai" && obj.name == "OBJdashu")
        {
            Destroy(image);
            obj.GetComponent<OBJdashuController>().dashuJiaodai();
            isJiaodaiUsed = true;

            // The target is destroyed 0.05 s after dashuJiaodai is called, and the box is shown in
            // the same callback.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                Destroy(obj);
                m_box.SetActive(true);
            }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem31Xiangzibox" && obj.name == "OBJempty")
        {
            // Every drop on OBJempty snaps the item to (-0.4, -3.36) and tweens it 14.24 units up
            // to y 10.88 over 1.5 s; this box is also shrunk to 0.8.
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            image.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine);
            this.GetComponent<DaysController>().GameLock();
            // Timeline: the box's flight ends at 1.5 s, the cat starts moving down at 2.55 s and
            // arrives at 4.05 s, and GameClear runs at 5.1 s.
            DOTween.Sequence().AppendInterval(2.55f).AppendCallback(() =>
            {
                    m_OCat.transform.DOMove(new Vector3(0, -2, 0), 1.5f).SetEase(Ease.OutSine);
            }).AppendInterval(2.55f).AppendCallback(() =>
            {
                    GameManager.instance.GameClear();
            }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem12book" && obj.name == "OBJempty")
        {
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine);
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(2.55f)
                .AppendCallback(() =>
                {
                    // The second book starts falling at 2.55 s; the "openmasaike" animation starts
                    // only when that move completes at about 4.05 s, and loss 39-2 follows at 5.4
                    // s.
                    m_Imageitem12book02.transform.DOMove(new Vector3(0, -2, 0), 1.5f).SetEase(Ease.OutSine).OnComplete(()=>
                        {
                            m_Imageitem12book02.GetComponent<tk2dSpriteAnimator>().Play("openmasaike");
                        });

                }).AppendInterval(2.85f).AppendCallback(() =>
                    {
                        Debug.Log("gamelose 39-2");
                        GameManager.instance.GameLose(39, 2);
                    }).Play();
        }

        else if (image.name.Split('_')[0] == "Imageitem19mogu02" && obj.name == "OBJempty")
        {
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine);
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(2.55f)
                .AppendCallback(() =>
                {
                    // No GameLose is queued here: the loss comes from result_bomb, which runs when
                    // the UFO's bounce ends at about 4.05 s.
                    m_OBJUFO.transform.GetChild(0).gameObject.SetActive(false);
                    m_OBJUFO.transform.DOMove(new Vector3(0, -2, 0), 1.5f).SetEase(Ease.OutBounce).OnComplete(()=>{result_bomb();});

                }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem19mogu01" && obj.name == "OBJempty")
        {
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine);
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(2.55f)
                .AppendCallback(() =>
                {
                    // Shows the UFO's second child and drops m_mogu01; loss 39-3 is reported at
                    // 5.4 s.
                    m_OBJUFO.transform.GetChild(1).gameObject.SetActive(true);
                    m_mogu01.transform.DOMove(new Vector3(0, -2.96f, 0), 1.5f).SetEase(Ease.OutBounce).OnComplete(()=>{});

                }).AppendInterval(2.85f).AppendCallback(() =>
                    {
                        Debug.Log("gamelose 39-3");
                        GameManager.instance.GameLose(39, 3);
                    }).Play();
        }

        else if (image.name.Split('_')[0] == "Imageitem30Jiaodai" && obj.name == "OBJempty")
        {
            // Unlike the OBJdashu tape branch, the item is not destroyed, and the lock is released
            // when the flight ends, so the level goes on.
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            this.GetComponent<DaysController>().GameLock();
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine).OnComplete(()=>
                {
                    this.GetComponent<DaysController>().GameUnLock();

                });
        }
        
        else if ((image.name.Split('_')[0] == "Imageitem11Zhituan" && obj.name == "OBJempty")
            || (image.name.Split('_')[0] == "Imageitem11Zhituan02" && obj.name == "OBJempty")
            || (image.name.Split('_')[0] == "Imageitem11Zhituan03" && obj.name == "OBJempty"))
        {
            image.transform.position = new Vector3(-0.4f, -3.36f, 0);
            this.GetComponent<DaysController>().GameLock();
            image.transform.DOMove(new Vector3(-0.4f, 10.88f, 0), 1.5f).SetEase(Ease.InSine).OnComplete(()=>
                {
                    // The counter only rises when a flight finishes, so overlapping drops are
                    // counted as they complete: counts 1 and 2 unlock, count 3 queues the big
                    // paper ball at +2 s and loss 39-5 at +4.5 s, and any higher count matches
                    // neither branch and leaves the game locked.
                    zhituanNum++;
                    
                    if(zhituanNum<3)
                    {
                        this.GetComponent<DaysController>().GameUnLock();
                    }
                    else if (zhituanNum==3)
                    {
                        DOTween.Sequence().AppendInterval(2.0f).AppendCallback(()=>{
                            m_OBJUFO.transform.GetChild(1).gameObject.SetActive(true);
                            m_BigZhiTuan.transform.DOMove(new Vector3(0,-2.96f,0),1.5f).SetEase(Ease.OutBounce);
                            })
                        .AppendInterval(2.5f).AppendCallback(()=>{
                            Debug.Log("gamelose 39-5");
                            GameManager.instance.GameLose(39, 5);
                        }).Play();
                    }
                });
        }

        else
        {
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                // Any other item and target pair is sent back out, 0.05 s later, as the
                // RectTransform sender of an "onClicked" notification.
                NotificationCenter.DefaultCenter().PostNotification(image.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
        }


    }

    void result_bomb()
    {
        // The game is locked again here, even though the mogu02 branch that leads here has already
        // locked it.
        this.GetComponent<DaysController>().GameLock();
        DOTween.Sequence().AppendInterval(0.05f)
                    .AppendCallback(() =>
                    {
                            // Timeline: at 0.05 s the bomb is placed at (0, -3.28) with z 2, at
                            // 0.1 s it explodes, grows and plays its sound, and loss 39-4 follows
                            // at 1.1 s.
                            m_bomb.transform.position = new Vector3(0, -3.28f, 2);

                    }).AppendInterval(0.05f)
                    .AppendCallback(() =>
                    {
                        m_bomb.GetComponent<OBJbombController>().playBomb();

                        // A single Yoyo loop plays only the way out: the bomb grows to double size.
                        DOTween.To(() => { return m_bomb.transform.localScale; }, x => m_bomb.transform.localScale = x, new Vector3(2, 2, 1), 0.5f).SetEase(Ease.InOutElastic).SetLoops(1, LoopType.Yoyo);
                        SoundManager.instance.effect_Bomb();

                    }).AppendInterval(1.0f).AppendCallback(() =>
                    {
                        Debug.Log("gamelose 39-4");
                        GameManager.instance.GameLose(39, 4);
                    }).Play();
    }
}
