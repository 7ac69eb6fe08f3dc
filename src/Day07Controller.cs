/*
 * Runs the day 7 puzzle scene by reacting to notifications from NotificationCenter rather than
 * polling, since Update is empty. Drag drops, cat, Dashu and generator-image clicks each go to a
 * handler chosen by the notification name. The handlers share three private flags: the floor is
 * cleared, the Jiaodai item is used, and the Xiangzibox is placed. They also read the state of the
 * generator switch on m_fadianjikaiguan. Most actions lock input through DaysController, play a
 * timed DOTween sequence, and then unlock, end the day with GameManager.GameClear, or call
 * GameLose with day 7 and a cause number from 1 to 4.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Day07Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_OActorGirl01;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;
    public GameObject m_fadianjikaiguan;
    public GameObject m_OBJFlash;
    public GameObject m_Imageitem31Xiangzibox;
    public GameObject m_ImageFadianjikaiguan;

    /// <summary>
    /// Set only when a Saozhou drop on OBJWater finishes while the switch is on; CatClicked reads
    /// it to choose between outcome 7-1 and the clear.
    /// </summary>
    private bool isClearFloor = false;
    /// <summary>
    /// Once true, DashuClicked returns early, so clicking Dashu can no longer lead to loss 7-3.
    /// </summary>
    private bool isJiaodaiUsed = false;
    /// <summary>
    /// Set when the Xiangzibox is dropped on OBJempty; ImageFadianjiClicked checks it to choose
    /// between loss 7-4 and the climbing sequence.
    /// </summary>
    private bool isXiangziBoxReady = false;
    // Use this for initialization
    void Start()
    {
        // Each observer is registered under a name that matches a method below; a posted
        // notification with that name calls the method of the same name, with the Notification as
        // its argument.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "DianjikaiguanClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "ImageFadianjiClicked");

        // Tweens the flash sprite's colour to alpha 0.1 over a random 0.1 to 0.2 seconds, with
        // infinite yoyo loops, so it flickers for as long as the scene runs; the getter and setter
        // fetch the tk2dSprite again on every tween update.
        DOTween.To(() => m_OBJFlash.GetComponent<tk2dSprite>().color , x => m_OBJFlash.GetComponent<tk2dSprite>().color = x, new Color(1,1,1,0.1f), UnityEngine.Random.RandomRange(0.1f,0.2f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// Reads the camera's scene state from the sender and only logs it; day 7 changes nothing when
    /// the view switches.
    /// </summary>
    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");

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

    /// <summary>
    /// Handles an inventory image dropped onto a scene object: selfOBJ is the dragged image and
    /// otherOBJ is the target, both read from the sender's OBJColliderEventHandle.
    /// </summary>
    void onDragEventHandle(Notification note)
    {
        GameObject sender = note.sender.gameObject;
        GameObject obj01 = sender.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = sender.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);

        // Only the part of the image name before the first underscore is compared, so
        // "Imageitem13Saozhou_2" also matches, while the target name must match exactly.
        if (obj01.name.Split('_')[0] == "Imageitem13Saozhou" && obj02.name == "OBJWater")
        {
            // With the generator switch off, the drop is refused: posting onClicked for the image,
            // as the fallback branch does, is what the other listeners respond to.
            if (m_fadianjikaiguan.GetComponent<OBJFadianjiKaiGuanController>().mStateKaiGuan == OBJFadianjiKaiGuanController.StateKaiGuan.StateOff)
            {
                NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
            else
            {
                // Resets the image to a start point and moves it 5 units along x with three yoyo
                // loops of 1 second each, which ends about 3 seconds later, in time with the
                // 3-second interval below.
                obj01.transform.localPosition = new Vector3(-2f, 0f, 2f);
                obj01.transform.DOLocalMove(new Vector3(3f, 0, 2f), 1f).SetEase(Ease.InOutSine).SetLoops(3, LoopType.Yoyo);
                obj02.GetComponent<tk2dSpriteAnimator>().Play("waterXiaoshi");
                obj02.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1f);
                // Input stays locked until the callback destroys both objects and sets
                // isClearFloor, so no second drop can reach the water while it fades.
                GetComponent<DaysController>().GameLock();
                Sequence sequeceForxiaoshi = DOTween.Sequence()
                            .AppendInterval(3f)
                            .AppendCallback(() =>
                            {
                                Destroy(obj02);
                                Destroy(obj01);
                                isClearFloor = true;
                                GetComponent<DaysController>().GameUnLock();
                            });
                sequeceForxiaoshi.Play();
            }
        }
        else if (obj01.name.Split('_')[0] == "Imageitem30Jiaodai" && obj02.name == "OBJdashu")
        {
            // The dragged Jiaodai image is destroyed at once and the flag is set before the delay,
            // so a Dashu click during the next 0.5 seconds is already ignored.
            GameObject.Destroy(obj01);
            obj02.GetComponent<OBJdashuController>().dashuJiaodai();
            isJiaodaiUsed = true;
			GetComponent<DaysController>().GameLock();
			Sequence sequeceForjiaodai = DOTween.Sequence()
                            .AppendInterval(0.5f)
                            .AppendCallback(() =>
                            {
                                // After 0.5 seconds, the box is moved into the scene and Dashu is
                                // moved to y = -14, and only then can the box be picked up.
                                m_Imageitem31Xiangzibox.transform.position = new Vector3(-15.19134f, -3.474293f, 0);
                                m_ODashu.transform.position = new Vector3(-15.19134f, -14f , 0);
                                m_Imageitem31Xiangzibox.GetComponent<OBJCanPickUpActorController>().enabled = true;
								GetComponent<DaysController>().GameUnLock();
                            });
			sequeceForjiaodai.Play();
        }
        else if (obj01.name.Split('_')[0] == "Imageitem32Dianjikaiguan" && obj02.name == "OBJFadianji")
        {
            // Dropping the switch item on the generator only reveals the switch object; its on/off
            // state is then read from OBJFadianjiKaiGuanController by the other branches and
            // handlers.
            GameObject.Destroy(obj01);
            m_fadianjikaiguan.gameObject.SetActive(true);


        }
        else if (obj01.name.Split('_')[0] == "Imageitem31Xiangzibox" && obj02.name == "OBJempty")
        {
            // Snaps the box to a fixed spot and turns off its collider, so it can't be dragged
            // again or take part in further drops.
            obj01.transform.position = new Vector3(15.75071f, -3.767407f, 0);
            obj01.GetComponent<BoxCollider>().enabled = false;
            isXiangziBoxReady = true;
        }
        else
        {
            // Any other pairing returns the image after 0.05 seconds by posting onClicked for it,
            // the same response as a refused water drop.
            Sequence sequeceForMistake = DOTween.Sequence()
                        .AppendInterval(0.05f)
                        .AppendCallback(() =>
                        {
                            NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                        });
            sequeceForMistake.Play();
        }
    }

    /// <summary>
    /// Plays the girl's walk with the cat and then settles the day's result from the state at that
    /// moment: switch off gives 7-2, switch on with the floor not cleared gives 7-1, and switch on
    /// with the floor cleared gives the clear.
    /// </summary>
    void CatClicked(Notification note)
    {
        // The girl's collider is disabled and input is locked, and nothing here turns either back
        // on, since every path ends in GameLose or GameClear.
        m_OActorGirl.GetComponent<BoxCollider>().enabled = false;
        GetComponent<DaysController>().GameLock();
        Sequence sequeceForClear = DOTween.Sequence()
                .AppendInterval(0.01f)
                .AppendCallback(() =>
                {
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
                    m_OActorGirl.transform.DOLocalMove(new Vector3(1f, -1f, 0f), 2f);
                })
                .AppendInterval(1.6f)
                .AppendCallback(() =>
                {
                    // This check runs about 1.61 seconds in (0.01 + 1.6), while the 2-second walk
                    // is still moving; the animation chosen here previews the result decided at
                    // 2.91 seconds.
                    if(m_fadianjikaiguan.GetComponent<OBJFadianjiKaiGuanController>().mStateKaiGuan == OBJFadianjiKaiGuanController.StateKaiGuan.StateOff){
                        m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlFlash");
                        m_OActorGirl.GetComponent<AudioSource>().Play();

                    }else{
                        if (!isClearFloor)
                        {
                            m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlHuadao");
                        }
                        else if (isClearFloor)
                        {
                            // Flips the girl horizontally by negating x scale and moves her over
                            // 0.8 seconds, starting girlDun halfway through, at 0.4 seconds.
                            m_OActorGirl.transform.localScale = new Vector3(-1f,1f,1f);
                            m_OActorGirl.transform.DOLocalMove(new Vector3(2.267377f, 0.3488274f, 2f), 0.8f);
                            Sequence girldun = DOTween.Sequence()
                                        .AppendInterval(0.4f)
                                        .AppendCallback(() =>
                                        {
                                            m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
                                        });
                            girldun.Play();
                        }

                    }

                })
                .AppendInterval(1.3f)
                .AppendCallback(() =>
                    {
                        // The switch state is read again here, not reused from the earlier
                        // callback, so the switch state at about 2.91 seconds decides the outcome.
                        if (m_fadianjikaiguan.GetComponent<OBJFadianjiKaiGuanController>().mStateKaiGuan == OBJFadianjiKaiGuanController.StateKaiGuan.StateOff)
                        {
                            Debug.Log("gamelose 7-2");
                            GameManager.instance.GameLose(7, 2);
                        }
                        else if (!isClearFloor)
                        {
                            Debug.Log("gamelose 7-1");
                            GameManager.instance.GameLose(7, 1);
                        }
                        else if (isClearFloor)
                        {
                            GameManager.instance.GameClear();
                        }
                    });
        sequeceForClear.Play();
    }

    /// <summary>
    /// Clicking Dashu before the Jiaodai has been used shows Dashu's animation and ends the day
    /// with loss 7-3 after 2.5 seconds.
    /// </summary>
    void DashuClicked(Notification note){
        if(isJiaodaiUsed){
            return;
        }
        note.sender.GetComponent<OBJdashuController>().playShow();
        // The observer is removed right away, so repeated clicks during the 2.5-second wait can't
        // start more loss sequences.
        NotificationCenter.DefaultCenter().RemoveObserver(this, "DashuClicked");
        GetComponent<DaysController>().GameLock();
        Sequence sequeceForbaozou = DOTween.Sequence()
                            .AppendInterval(2.5f)
                            .AppendCallback(() =>
                            {
                                Debug.Log("gamelose 7-3");
                                GameManager.instance.GameLose(7, 3);
                            });
        sequeceForbaozou.Play();
    }

    /// <summary>
    /// Handles a click on the generator image; the result depends on whether that image is
    /// touchable and, if it isn't, on whether the box was placed.
    /// </summary>
    void ImageFadianjiClicked(Notification note)
    {
        if (m_ImageFadianjikaiguan.GetComponent<OBJImageFadianjiController>().isCanTouch == false)
        {
            // Without the box, the girl is placed at the generator, fades in, and jumps three
            // times over 3 seconds onto the same point; GameLose(7, 4) follows at about 3.01
            // seconds.
            if (!isXiangziBoxReady)
            {
                GetComponent<DaysController>().GameLock();
                Sequence sequeceForbaozou = DOTween.Sequence()
                            .AppendInterval(0.01f)
                            .AppendCallback(() =>
                            {
                                m_OActorGirl01.transform.position = new Vector3(15.88727f, -2.908167f, 0f);
                                m_OActorGirl01.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.01f);
                                // With one loop, the yoyo setting has no effect: the tween runs
                                // once, from alpha 0.01 to opaque, over 0.5 seconds.
                                DOTween.To(() => m_OActorGirl01.GetComponent<tk2dSprite>().color, x => m_OActorGirl01.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 1), 0.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                                m_OActorGirl01.GetComponent<tk2dSpriteAnimator>().Play("girlJump");
                                m_OActorGirl01.transform.DOJump(new Vector3(15.88727f, -2.908167f, 0f), -1.5f, 3, 3f);
                            })
                            .AppendInterval(3f)
                            .AppendCallback(() =>
                            {
                                Debug.Log("gamelose 7-4");
                                GameManager.instance.GameLose(7, 4);
                            });
                sequeceForbaozou.Play();
            }
            else if (isXiangziBoxReady)
            {
                // With the box placed, she appears higher up at (15.71262, -1.311187), fades in,
                // and makes one 1-second jump after 0.5 seconds, standing on the box.
                GetComponent<DaysController>().GameLock();
                Sequence sequeceForjump = DOTween.Sequence()
                            .AppendInterval(0.01f)
                            .AppendCallback(() =>
                            {
                                m_OActorGirl01.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.01f);
                                DOTween.To(() => m_OActorGirl01.GetComponent<tk2dSprite>().color, x => m_OActorGirl01.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 1), 0.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                                m_OActorGirl01.transform.position = new Vector3(15.71262f, -1.311187f, 0f);
                                m_OActorGirl01.GetComponent<tk2dSpriteAnimator>().Play("girlJump");
                            })
                            .AppendInterval(0.5f)
                            .AppendCallback(() =>
                            {
                                m_OActorGirl01.transform.DOJump(new Vector3(15.71262f, -1.311187f, 0f), -0.5f, 1, 1f);
                            })
                            .AppendInterval(1f)
                            .AppendCallback(() =>
                            {
                                // At about 1.51 seconds, the generator image is made pickable and
                                // posted as onClicked, the girl fades out, and input is unlocked.
                                m_ImageFadianjikaiguan.GetComponent<OBJCanPickUpActorController>().enabled = true;
                                NotificationCenter.DefaultCenter().PostNotification(m_ImageFadianjikaiguan.gameObject.GetComponent<RectTransform>(), "onClicked");
                                DOTween.To(() => m_OActorGirl01.GetComponent<tk2dSprite>().color, x => m_OActorGirl01.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 0), 0.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                                GetComponent<DaysController>().GameUnLock();
                            });
                sequeceForjump.Play();
            }
        } else {
                // When the image is already touchable, the girl repeats the single jump at the
                // raised spot and fades out, and the image is posted as onClicked after about 1.02
                // seconds.
                GetComponent<DaysController>().GameLock();
                Sequence sequeceForjump = DOTween.Sequence()
                            .AppendInterval(0.01f)
                            .AppendCallback(() =>
                            {
                                m_OActorGirl01.transform.DOJump(new Vector3(15.71262f, -1.311187f, 0f), -0.5f, 1, 1f);
                            })
                            .AppendInterval(1.01f)
                            .AppendCallback(() =>
                            {
                                DOTween.To(() => m_OActorGirl01.GetComponent<tk2dSprite>().color, x => m_OActorGirl01.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 0), 0.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                                NotificationCenter.DefaultCenter().PostNotification(m_ImageFadianjikaiguan.gameObject.GetComponent<RectTransform>(), "onClicked");
                            });
                sequeceForjump.Play();
        }
    }

}
