/*
 * Runs one game level through notifications: dropped items, clicks on the shit, cat clicks and
 * scene changes. onDragEventHandle picks a branch from the dragged item's name prefix before the
 * first underscore and the exact name of the drop target, and re-posts unmatched drops as
 * onClicked. Giving Imageitem39eliang to Imageitem38e produces m_OShit, and washing OBJshit with
 * Imageitem40pengtou reveals m_Okey. The key on OBJlongzi02 ends in GameClear. Clicking the shit
 * leads to GameLose with outcome 1, and giving Imageitem08Maoliang to Imageitem38e leads to
 * outcome 2.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class Day24Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;
    public GameObject m_OELongzi;
    public GameObject mOBJE;
    public GameObject m_OShit;
    public GameObject m_Ohuasa;
    public GameObject m_Okey;
    public GameObject m_girlImage;

    // Use this for initialization
    void Start()
    {

        // Each notification name matches the name of a handler method in this class.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "ShitClicked");

    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // The sender must carry a gameCameraController, and both branches only log the scene
        // state.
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

    //事件
    void onDragEventHandle(Notification note)
    {
        // selfOBJ is the dragged item and otherOBJ is the object it was dropped on, both read from
        // the sender's OBJColliderEventHandle.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);

        //排泄物
        if (obj01.name.Split('_')[0] == "Imageitem39eliang" && obj02.name == "Imageitem38e")
        {
            Destroy(obj01);
            // After 1 s mOBJE's collider is disabled and its sound plays. m_OShit then slides from
            // a fixed start point into place over 0.5 s, and its collider is enabled so it can
            // receive the shower head.
            mOBJE.GetComponent<tk2dSpriteAnimator>().Play("giveshit");
            DOTween.Sequence().AppendInterval(1f).AppendCallback(
                () =>
                {
                    mOBJE.GetComponent<BoxCollider>().enabled = false;
                    mOBJE.GetComponent<AudioSource>().Play();

                    m_OShit.transform.position = new Vector3(-1.95f, -3.4f, 2f);
                    m_OShit.transform.DOLocalMove(new Vector3(-0.46f, -3.868014f, 2f), 0.5f, false).SetEase(Ease.OutSine);
                    m_OShit.GetComponent<BoxCollider>().enabled = true;


                }
                ).Play();
        }
        //尿
        else if (obj01.name.Split('_')[0] == "Imageitem08Maoliang" && obj02.name == "Imageitem38e")
        {
            Destroy(obj01);


            // A negative x scale mirrors mOBJE before giveshit2 plays. Its collider turns off
            // after 1 s, and GameLose(24, 2) follows 1 s later.
            mOBJE.transform.localScale = new Vector3(-1, 1, 1);

            mOBJE.GetComponent<tk2dSpriteAnimator>().Play("giveshit2");
            DOTween.Sequence().AppendInterval(1f).AppendCallback(
              () =>
              {

                  mOBJE.GetComponent<BoxCollider>().enabled = false;
              }
              ).AppendInterval(1f).AppendCallback(
              () =>
              {
                  GameManager.instance.GameLose(24, 2);
              }
              ).Play();
        }
        //shower head
        else if (obj01.name.Split('_')[0] == "Imageitem40pengtou" && obj02.name == "OBJshit")
        {
            Destroy(obj01);
            // Input stays locked for the whole wash. At 0.05 s m_Ohuasa is shown, and its second
            // child's sprite pulses alpha 0 to 1 every 0.15 s with endless yoyo loops (-1). At 3.1
            // s m_OShit fades out over 0.3 s, then both objects are destroyed, the key appears and
            // input unlocks.
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(
                delegate
                {
                    m_Ohuasa.SetActive(true);
                    // Index 1 selects the second child of m_Ohuasa, whose sprite is the one that
                    // pulses.
                    Transform water = m_Ohuasa.transform.GetChild(1);
                    water.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                    DOTween.To(() =>
                    {
                        return water.GetComponent<tk2dSprite>().color;
                    },
                    x =>
                    {
                        water.GetComponent<tk2dSprite>().color = x;
                    },
                            new Color(1, 1, 1, 1), 0.15f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                    m_Ohuasa.GetComponent<AudioSource>().Play();
                }).AppendInterval(3.05f).AppendCallback(
                delegate
                {
                    DOTween.To(() =>
                    {
                        return m_OShit.GetComponent<tk2dSprite>().color;
                    },
                    x =>
                    {
                        m_OShit.GetComponent<tk2dSprite>().color = x;
                    },
                            new Color(1, 1, 1, 0), 0.3f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(delegate
                            {
                                Destroy(m_OShit);
                                Destroy(m_Ohuasa);
                                m_Okey.SetActive(true);
                                this.GetComponent<DaysController>().GameUnLock();
                            });
                }).Play();

        }
        //set Key
        else if (obj01.name.Split('_')[0] == "Imageitem33key" && obj02.name == "OBJlongzi02")
        {

            // The key on OBJlongzi02 wins directly. The cage opens, its collider and fourth child
            // are disabled, the cat's collider is enabled and the cat sits down, and GameClear
            // runs 1.5 s later while input stays locked.
            Destroy(obj01);
            m_OELongzi.GetComponent<OBJlongziController>().openLongzi();
            m_OELongzi.GetComponent<BoxCollider>().enabled = false;
            m_OELongzi.transform.GetChild(3).gameObject.SetActive(false);
            m_OCat.GetComponent<BoxCollider>().enabled = true;
            this.GetComponent<DaysController>().GameLock();
            SoundManager.instance.effect_CatHappy();
            m_OCat.GetComponent<OBJCatController>().catsitdown();
            DOTween.Sequence().AppendInterval(1.5f).AppendCallback(
                delegate
                {
                    GameManager.instance.GameClear();

                }
                ).Play();

        }

        else
        {
            // Any other pairing is re-posted after 0.05 s as onClicked, sent from the item's
            // RectTransform.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(
              () =>
              {
                  NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
              }
              ).Play();
        }

    }

    void CatClicked(Notification note)
    {
        if (m_OELongzi.GetComponent<OBJlongziController>().mDoorState == OBJlongziController.DoorState.opened)
        {

        }
    }

    void ShitClicked(Notification note)
    {
        // Timeline: at 0.01 s FindShit starts a 1.5 s move and fade of m_girlImage, at 2.22 s
        // girlzzshit plays, and at 4.23 s GameLose(24, 1) runs. Input is locked here and never
        // unlocked.
        this.GetComponent<DaysController>().GameLock();
        DOTween.Sequence().AppendInterval(0.01f).AppendCallback(
            delegate
            {
                FindShit();
            }).AppendInterval(2.21f).AppendCallback(
            delegate
            {
                m_girlImage.GetComponent<tk2dSpriteAnimator>().Play("girlzzshit");

            }).AppendInterval(2.01f).AppendCallback(
            delegate
            {
                GameManager.instance.GameLose(24, 1);
            }
            ).Play();
    }

    /// <summary>
    /// Starts two 1.5 s tweens together: m_girlImage's color goes toward opaque white, and its
    /// world position goes to a fixed point.
    /// </summary>
    void FindShit()
    {

        DOTween.To(() =>
        {
            return m_girlImage.GetComponent<tk2dSprite>().color;
        },
        x =>
        {
            m_girlImage.GetComponent<tk2dSprite>().color = x;
        },
                new Color(1, 1, 1, 1), 1.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        m_girlImage.transform.DOMove(new Vector3(1.048489f, -3.381335f, 0f), 1.5f, false);


    }


}
