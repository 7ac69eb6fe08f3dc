/*
 * Runs one level's puzzle as a state machine on mCatState. Drop notifications carry an item and a
 * target, and onDragEventHandle matches the item's name prefix and the target's name against the
 * current state. The right order moves the state from nomal through doglevel, xiangbo and water to
 * dry, and then calls GameManager.GameClear. A DogClicked notification, or a XiangboClicked one
 * while still nomal, leads to GameLose(32, 1). Most actions lock input through DaysController and
 * play their effects in DOTween sequences, where the intervals set the timing. A drop that fits no
 * rule posts "onClicked" with the item as sender.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Day32Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController = null;
    public GameObject m_OActorGirl = null;
    public GameObject m_ODashu = null;
    public GameObject m_OCat = null;
    public GameObject m_gameCamera = null;
    public GameObject m_guizi = null; //柜门

    public GameObject m_Ohuasa = null;
    public GameObject m_Ofengtong = null;
    public GameObject m_Ofengtong02 = null;
    public GameObject m_Odemu = null;

    public GameObject m_Oxiangbo = null;

    /// <summary>
    /// Current step of the puzzle. onDragEventHandle checks it before each cat action and only ever
    /// moves it forward. XiangboClicked reads it to choose between losing and ignoring the click.
    /// </summary>
    public CatState mCatState;

    /// <summary>
    /// Steps in the order they are reached. The fengtong drop on OBJdogdemu sets doglevel. After
    /// that, the xiangbo, pengtou and fengtong drops on OBJCat set xiangbo, water and dry.
    /// </summary>
    public enum CatState
    {
        nomal = 0,
        doglevel = 1,
        xiangbo = 2,
        water = 3,
        dry = 4
    }

    // Use this for initialization
    void Start()
    {
        // Registers for notifications by name. Most of these names match handler methods in this
        // class, and each handler receives the posted Notification.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "DogClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "XiangboClicked");


        // Each load starts from nomal. Only the fengtong-on-OBJdogdemu branch in onDragEventHandle
        // can make progress from here.
        mCatState = CatState.nomal;
    }

    void XiangboClicked(Notification note)
    {
        // Applies only before the dog step. Once mCatState has left nomal, this notification does
        // nothing.
        if (mCatState == CatState.nomal)
        {
            DogClicked(note);
        }
    }

    void DogClicked(Notification note)
    {
        // Locks input first, so nothing else can be used during the 0.05 + 1.05 = 1.1 s before the
        // loss is reported. No unlock follows.
        this.GetComponent<DaysController>().GameLock();
        DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate ()
        {
            m_Odemu.GetComponent<AudioSource>().Play();
            m_Odemu.GetComponent<tk2dSpriteAnimator>().Play("dogAngry");

        }).AppendInterval(1.05f)
          .AppendCallback(delegate ()
          {
              Debug.Log("gamelose 32-1");
              GameManager.instance.GameLose(32, 1);
          }).Play();
    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // Only logs which scene the sending camera shows. No state in this class depends on it.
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

    void onDragEventHandle(Notification note)
    {
        // Both objects come from the sender's OBJColliderEventHandle. obj01 is the item whose name
        // is tested by prefix and whose RectTransform is posted back. obj02 is the object matched
        // by its full name.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);
        // Only the part of the name before the first underscore is compared, so
        // Imageitem56xiangbo_1 and Imageitem56xiangbo both match. The target name must match in
        // full.
        if (obj01.name.Split('_')[0] == "Imageitem56xiangbo" && obj02.name == "OBJCat")
        {
            // In any other state the item is not used up and goes to the else branch, which hands
            // it back through "onClicked".
            if (mCatState == CatState.doglevel)
            {
                //把装饰以前的香波扔了
                GameObject.Destroy(obj01);

                mCatState = CatState.xiangbo;

                // The cat's first child is shown here and hidden again by the pengtou and fengtong
                // steps. It is therefore visible only while the state is xiangbo or water.
                obj02.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                DOTween.Sequence()
           .AppendInterval(0.05f)
           .AppendCallback(delegate ()
           {
               NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
           }).Play();
            }
        }
        else if (obj01.name.Split('_')[0] == "Imageitem40pengtou" && obj02.name == "OBJCat")
        {
            //喷头
            if (mCatState == CatState.xiangbo)
            {
                // Input stays locked for the 3.1 s effect and is released in the last callback of
                // this sequence.
                this.GetComponent<DaysController>().GameLock();

                GameObject.Destroy(obj01);

                DOTween.Sequence()
                         .AppendInterval(0.05f)
                         .AppendCallback(delegate ()
                         {
                             //花洒出水
                             m_Ohuasa.SetActive(true);
                             m_Ohuasa.GetComponent<AudioSource>().Play();
                             Transform water = m_Ohuasa.transform.GetChild(1);

                             // Alpha starts at 0 and yoyos to 1 every 0.15 s with -1 loops, so it
                             // keeps flickering with a 0.3 s period. The tween has no end of its
                             // own, and m_Ohuasa is destroyed in the later callback.
                             water.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                             DOTween.To(() => water.GetComponent<tk2dSprite>().color,
                                  x => water.GetComponent<tk2dSprite>().color = x,
                                  new Color(1, 1, 1, 1),
                                  0.15f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

                         }).AppendInterval(3.05f)
                           .AppendCallback(delegate ()
                           {
                               // Runs at 0.05 + 3.05 = 3.1 s. The cat's first child is hidden
                               // again before the catwater animation plays.
                               obj02.transform.GetChild(0).gameObject.SetActive(false);
                               obj02.GetComponent<tk2dSpriteAnimator>().Play("catwater");

                               mCatState = CatState.water;

                               GameObject.Destroy(m_Ohuasa);

                               // On the success path, input is unlocked only here. The water state
                               // now lets the fengtong drop on OBJCat go ahead.
                               this.GetComponent<DaysController>().GameUnLock();
                           }).Play();
            }
            else
            {
                DOTween.Sequence()
           .AppendInterval(0.05f)
           .AppendCallback(delegate ()
           {
               NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
           }).Play();
            }
        }
        else if (obj01.name.Split('_')[0] == "Imageitem55fengtong" && obj02.name == "OBJCat")
        {
            //风筒
            if (mCatState == CatState.water)
            {
                // This path never calls GameUnLock. Input stays locked until GameClear fires at
                // 0.05 + 3.05 + 1.55 = 4.65 s.
                this.GetComponent<DaysController>().GameLock();
                GameObject.Destroy(obj01);

                DOTween.Sequence()
                         .AppendInterval(0.05f)
                         .AppendCallback(delegate ()
                         {
                             //风筒出风
                             m_Ofengtong.SetActive(true);
                             m_Ofengtong.GetComponent<AudioSource>().Play();
                             Transform feng = m_Ofengtong.transform.GetChild(1);

                             feng.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                             // Same flicker as the m_Ohuasa step, with a 0.3 s period. It runs
                             // until m_Ofengtong is destroyed at 3.1 s.
                             DOTween.To(() => feng.GetComponent<tk2dSprite>().color,
                                  x => feng.GetComponent<tk2dSprite>().color = x,
                                  new Color(1, 1, 1, 1),
                                  0.15f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

                         }).AppendInterval(3.05f)
                         .AppendCallback(delegate ()
                         {
                             obj02.transform.GetChild(0).gameObject.SetActive(false);
                             obj02.GetComponent<tk2dSpriteAnimator>().Play("cathappymusic");

                             mCatState = CatState.dry;

                             GameObject.Destroy(m_Ofengtong);
                         }).AppendInterval(1.55f)
                         .AppendCallback(delegate ()
                         {
                             GameManager.instance.GameClear();
                         }).Play();
            }
            else
            {
                // Fallback for a fengtong drop on the cat in the wrong state. The item is handed
                // back unchanged.
                DOTween.Sequence()
           .AppendInterval(0.05f)
           .AppendCallback(delegate ()
           {
               NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
           }).Play();
            }
        }
        else if (obj01.name.Split('_')[0] == "Imageitem55fengtong" && obj02.name == "OBJdogdemu")
        {
            //风筒

            obj01.SetActive(false);
            // The item was hidden, not destroyed, on the line above. The final callback still
            // posts "onClicked" with its RectTransform, and the same prefix is matched later
            // against OBJCat. This branch runs whatever mCatState is.
            this.GetComponent<DaysController>().GameLock();

            DOTween.Sequence()
                         .AppendInterval(0.05f)
                         .AppendCallback(delegate ()
                         {
                             //风筒出风
                             m_Ofengtong02.SetActive(true);

                             m_Ofengtong02.GetComponent<AudioSource>().Play();
                             Transform feng = m_Ofengtong02.transform.GetChild(1);

                             feng.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                             DOTween.To(() => feng.GetComponent<tk2dSprite>().color,
                                  x => feng.GetComponent<tk2dSprite>().color = x,
                                  new Color(1, 1, 1, 1),
                                  0.15f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

                         }).AppendInterval(3.05f)
                         .AppendCallback(delegate ()
                         {
                             GameObject.Destroy(m_Ofengtong02);

                             //狗晒干了
                             obj02.GetComponent<tk2dSpriteAnimator>().Play("dogHappy");
                         }).AppendInterval(1.55f)
                         .AppendCallback(delegate ()
                         {
                             // At 4.65 s the dog object is removed and the hidden item is handed
                             // back through "onClicked". The state becomes doglevel and
                             // m_Oxiangbo's OBJCanPickUpActorController is enabled, so the xiangbo
                             // step can only start after this callback.
                             GameObject.Destroy(obj02);
                             NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                             mCatState = CatState.doglevel;

                             m_Oxiangbo.GetComponent<OBJCanPickUpActorController>().enabled = true;

                         }).Play();
        }
        else
        {
            // Any other pair of item and target. After 0.05 s "onClicked" is posted with the
            // item's RectTransform as sender, the same call used for the out-of-order drops above.
            DOTween.Sequence()
           .AppendInterval(0.05f)
           .AppendCallback(delegate ()
           {
               NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
           }).Play();
        }
    }

    void CatClicked(Notification note)
    {

    }

}
