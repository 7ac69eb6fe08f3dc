/*
 * Runs one level: Start subscribes this controller to a set of named notifications, and the
 * handlers respond to drags, clicks and scene changes. onDragEventHandle does most of the work. It
 * matches the dragged item's name prefix against the object it landed on. The result is one of
 * three outcomes: three planted copies under m_huapeng, a step in shrinking the OBJshizi object,
 * or a lose/unlock sequence timed with DOTween. The scaleTimes counter is shared by the mogu02 and
 * mogu04 branches, so the order of drops decides whether the level is lost or the cat appears.
 * CatClicked plays the girl's walk-off sequence, which ends in GameClear.
 */
using UnityEngine;
using DG.Tweening;

public class Day18Controller : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        // Each name registered here pairs with the handler method of the same name below, where
        // one exists.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragOn");
        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragEnd");
        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOn");
        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOff");
        NotificationCenter.DefaultCenter().AddObserver(this, "shiziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "moguClicked");
        m_zhituan = LevelState.zhituan00;
    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // Only logs which scene the camera sender reports; it changes no level state.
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
    bool isLiefengReady;

    bool isReadyToWin;

    bool isCatReady;
    private void onDragEventHandle(Notification note)
    {
        // The sender's collider handle supplies both sides of the drop: selfOBJ is the dragged
        // item and otherOBJ is what it touched.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);
        // Split('_')[0] keeps the name up to the first underscore, so "Imageitem19mogu03_2"
        // matches "Imageitem19mogu03". Any of the four prefixes dropped on OBJHuapeng takes this
        // branch.
        if (
            ((obj01.name.Split('_')[0] == "Imageitem19mogu01") && (obj02.name == "OBJHuapeng"))
            || ((obj01.name.Split('_')[0] == "Imageitem19mogu02") && (obj02.name == "OBJHuapeng"))
            || ((obj01.name.Split('_')[0] == "Imageitem19mogu03") && (obj02.name == "OBJHuapeng"))
            || ((obj01.name.Split('_')[0] == "Imageitem19mogu04") && (obj02.name == "OBJHuapeng"))
        )
        {
            // The copies spawned below are parented to m_huapeng, so after one successful planting
            // every later drop here is refused with a tip.
            if (m_huapeng.transform.childCount > 0)
            {
                // Posting "onClicked" with the item's RectTransform is the same response the final
                // else gives to any unmatched drop.
                DOTween.Sequence ( ).AppendInterval ( 0.05f ).AppendCallback ( delegate ( ) {
                    NotificationCenter.DefaultCenter ( ).PostNotification ( obj01.gameObject.GetComponent<RectTransform> ( ), "onClicked" );
                } ).Play ( );
                GameManager.instance.GameTips(LocalizationManager.GetInstance.GetValue("Day18HuaPengCount"));
            }
            else
            {
                DOTween.Sequence().AppendInterval(0.01f).AppendCallback(delegate  {
                    GameObject objMogu01 = GetComponent<DaysController>().addOBJByObjName(obj01.gameObject.name);
                    // Parent is set before position, and position is world space, so the three
                    // copies land at x = 1.66, -0.159 and -1.91 on the same y and z.
                    objMogu01.transform.parent = m_huapeng.transform;
                    // Each copy starts at 1/100 scale and grows to full size over 2 seconds.
                    objMogu01.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    objMogu01.GetComponent<OBJColliderEventHandle>().isStayed = true;
                    objMogu01.transform.position = new Vector3(1.66f, -4.630314f, -0.04f);
                    objMogu01.transform.DOScale(new Vector3(1, 1, 1), 2).OnComplete(delegate  {

                    });
                    GameObject objMogu02 = GetComponent<DaysController>().addOBJByObjName(obj01.gameObject.name);
                    objMogu02.transform.parent = m_huapeng.transform;
                    objMogu02.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    objMogu02.GetComponent<OBJColliderEventHandle>().isStayed = true;
                    objMogu02.transform.position = new Vector3(-0.1592961f, -4.630314f, -0.04f);
                    objMogu02.transform.DOScale(new Vector3(1, 1, 1), 2).OnComplete(delegate  {

                    });
                    GameObject objMogu03 = GetComponent<DaysController>().addOBJByObjName(obj01.gameObject.name);
                    objMogu03.transform.parent = m_huapeng.transform;
                    objMogu03.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    objMogu03.GetComponent<OBJColliderEventHandle>().isStayed = true;
                    objMogu03.transform.position = new Vector3(-1.91f, -4.630314f, -0.04f);
                    objMogu03.transform.DOScale(new Vector3(1, 1, 1), 2).OnComplete(delegate  {

                    });
                    // The dragged item is destroyed only after all three copies exist, inside the
                    // same delayed callback.
                    Destroy(obj01);
                }).Play();
            }

        }
        else if (((obj01.name.Split('_')[0] == "Imageitem19mogu02") && (obj02.name == "OBJshizi")))
        {
            Destroy(obj01);
            // Each mogu02 drop on OBJshizi takes the next step: scale 0.9, then 0.8, then 0.01
            // followed by a loss. Once scaleTimes passes 2, this branch only destroys the item.
            if (scaleTimes == 0)
            {

                DOTween.To(() => obj02.transform.localScale, x => obj02.transform.localScale = x, new Vector3(0.9f, 0.9f, 0.9f), 0.5f).SetEase(Ease.OutExpo);
                scaleTimes++;
            }
            else if (scaleTimes == 1)
            {

                DOTween.To(() => obj02.transform.localScale, x => obj02.transform.localScale = x, new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetEase(Ease.OutExpo);
                scaleTimes++;
            }
            else if (scaleTimes == 2)
            {

                DOTween.To(() => obj02.transform.localScale, x => obj02.transform.localScale = x, new Vector3(0.01f, 0.01f, 0.01f), 0.5f).SetEase(Ease.OutExpo).OnComplete(delegate  {
                    // Scale is restored to 1 before the smoke animation plays and the object is
                    // destroyed half a second later.
                    obj02.transform.localScale = new Vector3(1f, 1f, 1f);
                    obj02.GetComponent<OBJshiziController>().Play_shizi_shiziSmoke();

                    DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate {
                        Destroy(obj02);
                        Debug.Log("gamelose 18-1");
                        GameManager.instance.GameLose(18, 1);
                    }).Play();

                });
                scaleTimes++;
            }
        }
        else if (((obj01.name.Split('_')[0] == "Imageitem19mogu04") && (obj02.name == "OBJshizi")))
        {
            Destroy(obj01);
            // The win path needs exactly two earlier mogu02 drops: for example, 0.9 then 0.8
            // leaves scaleTimes at 2. Incrementing to 3 afterwards keeps a later mogu02 drop from
            // reaching the loss at 2.
            if (scaleTimes == 2)
            {
                DOTween.To(() => obj02.transform.localScale, x => obj02.transform.localScale = x, new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutExpo).OnComplete(delegate  {
                    obj02.GetComponent<OBJshiziController>().Play_shizi_shiziSmoke();
                    DOTween.Sequence().AppendInterval(0.15f).AppendCallback(delegate  {
                        // The cat is activated 0.15 s after the smoke starts. It sits one second
                        // later, and the level unlocks one more second after that.
                        m_OCat.gameObject.SetActive(true);
                        Destroy(obj02);
                    })
                    .AppendInterval(1f).AppendCallback(delegate  {
                        m_OCat.GetComponent<OBJCatController>().catsitdown();
                        SoundManager.instance.effect_CatHappy();
                    })
                    .AppendInterval(1f).AppendCallback(delegate  {
                        GetComponent<DaysController>().GameUnLock();
                    }).Play();

                });
                scaleTimes++;
            }
            else
            {
                Destroy(obj01);
                // With any other count, the object still shrinks to 0.5, then runs to local (3,
                // -3, 0). The loss fires 1.8 s after the shrink completes (0.15 + 0.15 + 1.5).
                DOTween.To(() => obj02.transform.localScale, x => obj02.transform.localScale = x, new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutExpo).OnComplete(delegate  {
                    obj02.GetComponent<OBJshiziController>().Play_shizi_shiziSmoke();
                    DOTween.Sequence().AppendInterval(0.15f).AppendCallback(delegate  {
                        obj02.GetComponent<OBJshiziController>().Play_shizi_shiziSmallRun();
                    })
                    .AppendInterval(0.15f).AppendCallback(delegate  {
                        obj02.transform.DOLocalMove(new Vector3(3f, -3f, 0f), 3f, false);
                    })
                    .AppendInterval(1.5f).AppendCallback(delegate  {

                        Debug.Log("gamelose 18-2");
                        GameManager.instance.GameLose(18, 2);
                    }).Play();
                });
            }
        }
        else if (((obj01.name.Split('_')[0] == "Imageitem19mogu01") && (obj02.name == "OBJshizi")))
        {
            Destroy(obj01);
            // Reuses the moguClicked notification this controller subscribed to in Start, with the
            // OBJshizi controller as sender, so the drop reaches the same angry-then-lose path as
            // moguClicked.
            NotificationCenter.DefaultCenter().PostNotification(obj02.gameObject.GetComponent<OBJshiziController>(), "moguClicked");
        }

        else if (((obj01.name.Split('_')[0] == "Imageitem19mogu03") && (obj02.name == "OBJshizi")))
        {
            Destroy(obj01);
            NotificationCenter.DefaultCenter().PostNotification(obj02.gameObject.GetComponent<OBJshiziController>(), "moguClicked");
        }

        else
        {
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate  {
                NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
        }

    }

    void catReady()
    {
        // Places the cat at the world origin before starting its play01 animation.
        m_OCat.transform.position = new Vector3(0f, 0f, 0f);
        m_OCat.GetComponent<OBJCatController>().play01();
    }

    void CatClicked(Notification note)
    {
        // GameLock runs before the guard, so a click during an already running sequence still
        // locks input but starts nothing new.
        GetComponent<DaysController>().GameLock();
        // Both animations are only played by the sequence below, so this check stops a second
        // click from restarting the walk.
        if (m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDuanZheMaoLiang") || m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDun"))
        {
            return;
        }
        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate  {
            m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
            // The girl walks for 3 s, then crouches with a 0.2-unit rise over 0.25 s, and
            // GameClear follows 1 s later: about 4.1 s after the click.
            m_OActorGirl.transform.DOLocalMove(new Vector3(14.6145f, -3.706094f, 0), 3f);
        }).AppendInterval(3f).AppendCallback(delegate  {
            m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
            m_OActorGirl.transform.DOLocalMove(new Vector3(14.6145f, -3.506094f, 0), 0.25f);
        }).AppendInterval(1f).AppendCallback(delegate  {
            GameManager.instance.GameClear();
        }).Play();
    }

    void shiziClicked(Notification note)
    {
        Debug.Log("shiziClicked");
        note.sender.GetComponent<OBJshiziController>().Play_shizi_idle_angry();
        // Unsubscribing right away means only the first click schedules a loss; later clicks are
        // ignored.
        NotificationCenter.DefaultCenter().RemoveObserver(this, "shiziClicked");
        DOTween.Sequence().AppendInterval(2.5f).AppendCallback(delegate  {
            Debug.Log("gamelose 18-3");
            GameManager.instance.GameLose(18, 3);
        }).Play();

    }

    void moguClicked(Notification note)
    {
        Debug.Log("moguClicked");
        note.sender.GetComponent<OBJshiziController>().Play_shizi_idle_angry();
        // Removing the observer keeps a second mogu01 or mogu03 drop from scheduling another loss;
        // such a drop then only destroys the item.
        NotificationCenter.DefaultCenter().RemoveObserver(this, "moguClicked");
        DOTween.Sequence().AppendInterval(2.5f).AppendCallback(delegate  {
            Debug.Log("gamelose 18-4");
            GameManager.instance.GameLose(18, 4);
        }).Play();
    }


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
    public GameObject m_shizi;
    /// <summary>
    /// Parent of the planted copies; its child count is the "already planted" flag checked in
    /// onDragEventHandle.
    /// </summary>
    public GameObject m_huapeng;
    /// <summary>
    /// Shrink steps applied to OBJshizi; starts at 0 and is read by both the mogu02 and mogu04 drop
    /// branches.
    /// </summary>
    int scaleTimes;
    /// <summary>
    /// Start sets this to zhituan00; no other code here reads or changes it.
    /// </summary>
    LevelState m_zhituan;

    enum LevelState
    {
        zhituan00,
        zhituan01,
        zhituan02,
        zhituan03
    }
}
