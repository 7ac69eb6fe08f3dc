/*
 * Reacts to drag-and-drop notifications whose outcome depends on the names of the dragged and
 * target objects. Dropping Imageitem08Maoliang on OBJlajitong swaps it for the empty item. The
 * empty item turns into m_OMaoliangWater only after the fish egg has hatched, tracked by isFish.
 * Placing the water item on OBJempty ends in GameClear, while placing Imageitem08Maoliang there
 * runs result_dog and loses. Each scripted step runs on a DOTween sequence, and most take and
 * later release the DaysController lock.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Day31Controller : MonoBehaviour
{

    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;
    public GameObject m_guizi;
    public GameObject m_OMaoliang;
    public GameObject m_OMaoliangEmpty;

    public GameObject m_OMaoliangWater;

    public GameObject m_Odog;

    public GameObject m_yugang;

    /// <summary>
    /// Set 3.05 s after the egg is dropped on effectqipao; the empty item is refused on the egg
    /// until then.
    /// </summary>
    public bool isFish;

    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "onOBJGuiziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "EmptyMaoliangClicked");


    }

    void onOBJGuiziClicked(Notification note)
    {

    }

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
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
        {
            Debug.Log("leftScene");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void EmptyMaoliangClicked(Notification note)
    {

    }

    void onDragEventHandle(Notification note)
    {
        GameObject image_obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject image_obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + image_obj01.name);
        Debug.Log(" the obj is :" + image_obj02.name);


        // The original item is destroyed and the prepared m_OMaoliangEmpty is activated in its
        // place. After 1.55 s it gets "onClicked", while the game lock is still held.
        if (image_obj01.name.Split('_')[0] == "Imageitem08Maoliang" && image_obj02.name == "OBJlajitong")
        {
            Destroy(image_obj01);
            m_OMaoliangEmpty.SetActive(true);
            m_OMaoliangEmpty.GetComponent<OBJmaoliang>().dropmaoliang();
            GetComponent<DaysController>().GameLock();

            DOTween.Sequence().AppendInterval(1.55f).AppendCallback(delegate()
            {
                NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangEmpty.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
            ).Play();
        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem53maoliangEmpty" && image_obj02.name == "OBJempty")
        {
            // The empty item is fixed at OBJempty's position, and its pickup component is removed
            // so it can't be dragged again.
            image_obj02.GetComponent<BoxCollider>().enabled = false;
            image_obj01.transform.position = new Vector3(-11.60623f, -4.145082f, 0f);
            Destroy(image_obj01.GetComponent<OBJCanPickUpActorController>());

        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem08Maoliang" && image_obj02.name == "OBJempty")
        {
            image_obj02.GetComponent<BoxCollider>().enabled = false;
            image_obj01.transform.position = new Vector3(-11.60623f, -4.145082f, 0f);

            // Placing the full item here is a losing move.
            result_dog();

        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem52fishegg" && image_obj02.name == "effectqipao")
        {
            // The egg is fixed in place with pickup removed. It becomes a fish only after 3.05 s,
            // when isFish turns true.
            image_obj01.transform.position = new Vector3(2.1f, -0.59f, 0);
            Destroy(image_obj01.GetComponent<OBJCanPickUpActorController>());
            image_obj02.GetComponent<BoxCollider>().enabled = false;
            m_yugang.GetComponent<AudioSource>().Play();

            DOTween.Sequence().AppendInterval(3.05f).AppendCallback(delegate()
            {
                SoundManager.instance.effect_catsmoke();
                image_obj01.GetComponent<tk2dSpriteAnimator>().Play("eggToFish");
                isFish = true;
            }
            ).Play();
        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem53maoliangEmpty" && image_obj02.name.Split('_')[0] == "Imageitem52fishegg")
        {
            // The lock is taken before the isFish check so that both paths release it in their
            // callbacks.
            GetComponent<DaysController>().GameLock();
           
            if (isFish == false)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    GetComponent<DaysController>().GameUnLock();
                    NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                ).Play();
               
                return;
            }
            // The empty item is replaced by m_OMaoliangWater. The egg is destroyed 0.5 s later,
            // and after another 0.5 s the lock is released and the water item gets "onClicked".
            Destroy(image_obj01);
            m_OMaoliangWater.SetActive(true);
            m_OMaoliangWater.GetComponent<tk2dSpriteAnimator>().Play("emptyToFish");
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate()
            {
                Destroy(image_obj02);
            }
           ).AppendInterval(0.5f).AppendCallback(delegate()
           {
               GetComponent<DaysController>().GameUnLock();
               NotificationCenter.DefaultCenter().PostNotification(m_OMaoliangWater.gameObject.GetComponent<RectTransform>(), "onClicked");
           }).Play();

        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem54maoliangWater" && image_obj02.name == "OBJempty")
        {
            GetComponent<DaysController>().GameLock();
            image_obj02.GetComponent<BoxCollider>().enabled = false;
            image_obj01.transform.position = new Vector3(-11.60623f, -4.145082f, 0f);
            Destroy(image_obj01.GetComponent<OBJCanPickUpActorController>());
            // At 1.05 s the cat is flipped and moved for 1 s with OutSine. The sequence waits 1.55
            // s more, so GameClear comes at 2.6 s, 0.55 s after the move ends.
            DOTween.Sequence().AppendInterval(1.05f).AppendCallback(delegate()
            {
                m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
                m_OCat.transform.localScale = new Vector3(-1,1,1);
                m_OCat.transform.DOMove(new Vector3(-11.79462f, -3.131903f, 0f), 1).SetEase(Ease.OutSine);
                SoundManager.instance.effect_CatHappy();
              
            }
            ).AppendInterval(1.55f).AppendCallback(delegate()
            {
                GameManager.instance.GameClear();
            }
            ).Play();

         
           


        }
        else
        {
            // Unmatched pairs post "onClicked" for the dragged item after 0.05 s.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
            {
                NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
            ).Play();
        }
    }

    void CatClicked(Notification note)
    {
    }


    /// <summary>
    /// Locked timeline: at 0.05 s m_Odog starts a 2 s local move, at 2.05 s "dogeat" plays just as
    /// the move ends, and at 2.55 s GameLose(31, 1) is called.
    /// </summary>
    void result_dog()
    {

        GetComponent<DaysController>().GameLock();

        DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
        {
            Debug.Log("dog catoon");
            m_Odog.transform.DOLocalMove(new Vector3(-13.91204f, -3.398511f, 0), 2);
        }
        ).AppendInterval(2).AppendCallback(delegate()
        {
            m_Odog.GetComponent<tk2dSpriteAnimator>().Play("dogeat");
        }
       ).AppendInterval(0.5f).AppendCallback(delegate ()
       {
           Debug.Log("gamelose 31-1");
           GameManager.instance.GameLose(31, 1);
       }
      ).Play();
    }







}
