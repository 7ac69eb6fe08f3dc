/*
 * Drives one game level by reacting to notifications: items dragged onto scene objects, cat clicks
 * and scene changes. onDragEventHandle picks an outcome from the dragged item's name prefix (the
 * text before the first underscore) and the exact name of the target. Any pair that matches no
 * branch is posted back as an "onClicked" notification from the item. Two flags chain the steps.
 * Dropping Imageitem38e clears isDashuInFront, which the Imageitem16Chuizi-on-OBJLiefeng branch
 * needs, and that branch sets isCatInLiefeng, which CatClicked needs before it runs the winning
 * sequence.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class Day23Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;
    public GameObject m_ODogLongzi;
    public GameObject mOBJdogdemu;

    public GameObject m_OELongzi;
    public GameObject mOBJE;
    public GameObject m_liefeng;

    /// <summary>
    /// Starts true and is cleared only by the Imageitem38e drop. While it stays true, dropping
    /// Imageitem16Chuizi on OBJLiefeng falls through to the final else branch.
    /// </summary>
    bool isDashuInFront = true;
    /// <summary>
    /// Defaults to false and is set only at the end of the OBJLiefeng sequence. CatClicked does
    /// nothing until it is true.
    /// </summary>
    bool isCatInLiefeng;

    // Use this for initialization
    void Start()
    {

        // Each notification name registered here matches the name of a handler method in this
        // class.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "onOBJGuiziClicked");

        // mOBJE's collider starts disabled and is enabled only when the key opens OBJlongzi02 in
        // onDragEventHandle.
        mOBJE.GetComponent<BoxCollider>().enabled = false;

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
        // The sender's OBJColliderEventHandle supplies the pair: selfOBJ is the dragged item and
        // otherOBJ is the object it was dropped on.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);

        // Only the part of the name before the first underscore is compared, so
        // Imageitem35xiaoxindihua_2 still matches, and a name with no underscore is compared
        // whole. GameUnLock runs 0.1 s after the item is destroyed.
        if (obj01.name.Split('_')[0] == "Imageitem35xiaoxindihua" && obj02.name == "OBJempty")//放狗粮
        {
            Destroy(obj01);
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(
                () =>
                {
                    this.GetComponent<DaysController>().GameUnLock();
                }
                ).Play();
        }
        //set Key
        else if (obj01.name.Split('_')[0] == "Imageitem33key" && obj02.name == "OBJlongzi")
        {

            // The key on OBJlongzi is a losing move. Input is locked, the sound starts 0.5 s
            // later, and GameLose(23, 1) fires 1.0 s after that, 1.5 s after the drop.
            Destroy(obj01);
            m_ODogLongzi.GetComponent<OBJlongziController>().openLongzi();
            // Hides the fourth child of the cage; the OBJlongzi02 branch hides the same index on
            // m_OELongzi.
            m_ODogLongzi.transform.GetChild(3).gameObject.SetActive(false);

            //播放狗单姆生气动画 
            mOBJdogdemu.GetComponent<tk2dSpriteAnimator>().Play("demuAngry");
            //狗单姆生气语音   
            this.GetComponent<DaysController>().GameLock();


            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(
                   () =>
                   {
                       mOBJdogdemu.GetComponent<AudioSource>().Play();
                   }).AppendInterval(1.0f).AppendCallback(
                delegate
                {
                    Debug.Log("gamelose 23-1");
                    GameManager.instance.GameLose(23, 1);
                }
                ).Play();
            //调用gamelose  23-1
        }

        else if (obj01.name.Split('_')[0] == "Imageitem33key" && obj02.name == "OBJlongzi02")
        {
            Destroy(obj01);
            // Opening the second cage enables mOBJE's collider, which Start disabled, and it does
            // not lock input.
            mOBJE.GetComponent<BoxCollider>().enabled = true;
            m_OELongzi.GetComponent<OBJlongziController>().openLongzi();
            m_OELongzi.transform.GetChild(3).gameObject.SetActive(false);

        }
        //瓶身
        else if (obj01.name.Split('_')[0] == "Imageitem38e" && obj02.name == "OBJempty")
        {

            // Input stays locked until m_ODashu's fade-in completes. The item is pinned at a fixed
            // spot with its collider off, so it cannot be dragged again.
            this.GetComponent<DaysController>().GameLock();
            obj01.transform.position = new Vector3(13.30353f, -0.8706934f, 2f);
            obj01.GetComponent<BoxCollider>().enabled = false;
            isDashuInFront = false;

            m_ODashu.GetComponent<tk2dSpriteAnimator>().Play("doctorDashuCheck");
            m_ODashu.transform.position = new Vector3(16.04361f, -2.04812f, 2f);
            m_ODashu.transform.DOLocalMove(new Vector3(14.56441f, -1.137844f, 2f), 1, false);
            // Alpha is set near zero first, so the tween below fades m_ODashu in to opaque over
            // 0.5 s while the 1 s move is still running.
            m_ODashu.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.01f);

            DOTween.To(() =>
            {
                return m_ODashu.GetComponent<tk2dSprite>().color;
            },
            x =>
            {
                m_ODashu.GetComponent<tk2dSprite>().color = x;
            },
                new Color(1, 1, 1, 1), 0.5f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(delegate
                {
                    this.GetComponent<DaysController>().GameUnLock();
                });
        }
        //小棒
        else if (obj01.name.Split('_')[0] == "Imageitem16Chuizi" && obj02.name == "OBJLiefeng" && isDashuInFront == false)
        {
            // Timeline: the item rotates to 45 degrees over 0.5 s, then swings to -15 degrees over
            // 0.15 s. At 0.65 s the crack sound and animation play and the item is destroyed, and
            // at 0.75 s isCatInLiefeng is set and input unlocks.
            obj01.GetComponent<tk2dSprite>().SortingOrder = 5;
            obj01.transform.position = new Vector3(-3.061299f, -2.102882f, 2f);
            obj01.transform.DORotate(new Vector3(0f, 0f, 45f), 0.5f);
            obj02.GetComponent<BoxCollider>().enabled = false;
            m_OCat.GetComponent<BoxCollider>().enabled = true;
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(
                delegate
                {
                    obj01.transform.DORotate(new Vector3(0f, 0f, -15f), 0.15f);

                }).AppendInterval(0.15f).AppendCallback(
                delegate
                {
                    SoundManager.instance.effect_LieFeng();
                    obj02.GetComponent<tk2dSpriteAnimator>().Play("liefeng");

                    Destroy(obj01);
                }).AppendInterval(0.1f).AppendCallback(
                delegate
                {
                    isCatInLiefeng = true;
                    obj02.GetComponent<OBJliefengController>().setItemVisiable();
                    this.GetComponent<DaysController>().GameUnLock();

                }).Play();

        }

        else
        {
            // Any other pairing is re-posted after 0.05 s as onClicked, sent from the item's
            // RectTransform, instead of being handled here.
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
        // Clicks are ignored until the OBJLiefeng sequence has set the flag.
        if (isCatInLiefeng == true)
        {
            this.GetComponent<DaysController>().GameLock();

            m_OCat.GetComponent<OBJCatController>().catsitdown();
            // Timeline: at 0.01 s the girl starts a 2 s walk, at 2.11 s she is scaled to 0.8 and
            // plays the win animation, and at 3.21 s GameClear is called. Input is locked and not
            // unlocked here.
            DOTween.Sequence().AppendInterval(0.01f).AppendCallback(
                delegate
                {
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzwalk");
                    m_OActorGirl.transform.DOLocalMove(new Vector3(-1.992004f, -1.496569f, 0), 2f).SetEase(Ease.OutSine);
                }).AppendInterval(2.1f).AppendCallback(
                delegate
                {
                    m_OActorGirl.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzWinGame");

                }).AppendInterval(1.1f).AppendCallback(
                delegate
                {
                    GameManager.instance.GameClear();
                }
                ).Play();


        }
    }
}
