/*
 * Runs a level where each of three chacha items is dropped onto one of three zaoxing targets,
 * while dropping the lansepengtuliao item on the cat loses the level. onDragEventHandle matches
 * the item's name prefix and the target's full name. Each chacha match destroys the item, disables
 * the target's BoxCollider, increments zaoxingNum and calls m_Oduihua01Select. That method shows a
 * marker under m_Oduihua01 and then calls resultCatZaoxing, which clears the level once the count
 * is 3. Unmatched drops post "onClicked" with the item as sender.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Day33Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController = null;
    public GameObject m_OActorGirl = null;
    public GameObject m_ODashu = null;
    public GameObject m_OCat = null;
    public GameObject m_gameCamera = null;
    public GameObject m_guizi = null; //柜门

    public GameObject m_Oduihua01 = null;

    public GameObject m_Oduihua02 = null;

    public GameObject m_BtnPause = null;

    public GameObject m_tuliaoIMG = null;


    public GameObject m_OBJYuanQuan = null;

    /// <summary>
    /// Number of chacha matches made so far. It is only ever increased, and resultCatZaoxing
    /// compares it to exactly 3.
    /// </summary>
    private int zaoxingNum = 0;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        NotificationCenter.DefaultCenter().AddObserver(this, "onOBJGuiziClicked");


        NotificationCenter.DefaultCenter().AddObserver(this, "OBJchachablueClicked");
    }

    void OBJchachablueClicked(Notification note)
    {
        // Hides m_OBJYuanQuan and shows the pause button again. Nothing here checks whether either
        // was already in that state.
        m_OBJYuanQuan.SetActive(false);

        m_BtnPause.SetActive(true);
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

    void onDragEventHandle(Notification note)
    {
        // obj01 is the item tested by name prefix and posted back through its RectTransform. obj02
        // is the target matched by full name.
        GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);
        // Nine branches cover every pairing of Imageitem57chacha01–03 with Imageitemzaoxing01–03.
        // Only the zaoxing number matters, because it becomes the argument to m_Oduihua01Select.
        // The prefix before the first underscore is what gets compared.
        if (obj01.name.Split('_')[0] == "Imageitem57chacha01" && obj02.name == "Imageitemzaoxing01")
        {
            GameObject.Destroy(obj01);

            // The target's BoxCollider is turned off as soon as it takes an item. zaoxingNum is
            // raised before m_Oduihua01Select so that the check inside it sees the new count.
            obj02.GetComponent<BoxCollider>().enabled = false;

            zaoxingNum++;
            m_Oduihua01Select(1, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha01" && obj02.name == "Imageitemzaoxing02")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(2, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha01" && obj02.name == "Imageitemzaoxing03")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(3, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha02" && obj02.name == "Imageitemzaoxing01")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;

            zaoxingNum++;
            m_Oduihua01Select(1, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha02" && obj02.name == "Imageitemzaoxing02")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(2, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha02" && obj02.name == "Imageitemzaoxing03")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(3, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha03" && obj02.name == "Imageitemzaoxing01")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;

            zaoxingNum++;
            m_Oduihua01Select(1, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha03" && obj02.name == "Imageitemzaoxing02")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(2, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem57chacha03" && obj02.name == "Imageitemzaoxing03")
        {
            GameObject.Destroy(obj01);

            obj02.GetComponent<BoxCollider>().enabled = false;
            zaoxingNum++;
            m_Oduihua01Select(3, true);
        }
        else if (obj01.name.Split('_')[0] == "Imageitem42lansepengtuliao" && obj02.name == "OBJCat")
        {
            GameObject.Destroy(obj01);

            // Input is locked at once and never unlocked on this path. The level ends in
            // GameLose(33, 1) at 0.05 + 0.55 + 1.55 = 2.15 s.
            this.GetComponent<DaysController>().GameLock();

            DOTween.Sequence()
                .AppendInterval(0.05f)
                .AppendCallback(delegate ()
                {
                    //蓝色颜料
                    m_tuliaoIMG.SetActive(true);

                    m_tuliaoIMG.GetComponent<AudioSource>().Play();
                    Transform water = m_tuliaoIMG.transform.GetChild(0);

                    // Alpha starts at 0 and yoyos to 1 over 0.2 s for 4 loops, which gives two
                    // fade-in/fade-out cycles lasting 0.8 s. The catBlue animation starts at 0.6
                    // s, before those cycles end.
                    water.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                    DOTween.To(() => water.GetComponent<tk2dSprite>().color,
                         x => water.GetComponent<tk2dSprite>().color = x,
                         new Color(1, 1, 1, 1),
                         0.2f).SetLoops(4, LoopType.Yoyo).SetEase(Ease.InOutSine);

                })
                .AppendInterval(0.55f)
                .AppendCallback(delegate ()
                {
                    m_OCat.GetComponent<tk2dSpriteAnimator>().Play("catBlue");
                })
                .AppendInterval(1.55f)
                .AppendCallback(delegate ()
                {
                    Debug.Log("gamelose 33-1");
                    GameManager.instance.GameLose(33, 1);
                }).Play();

        }
        else if (obj01.name.Split('_')[0] == "Imageitem33key" && obj02.name == "OBJlocker")
        {
        }
        else
        {
            // Any pair not matched above, including an item dropped on a target that does not fit
            // it. After 0.05 s the item's RectTransform is posted as sender of "onClicked".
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

    private void resultCatZaoxing()
    {
        // Checks for exactly 3. With 1 or 2 matches nothing happens. The third call locks input,
        // plays the cat sound and animation, and clears the level 1.55 s later.
        if (zaoxingNum == 3)
        {
            this.GetComponent<DaysController>().GameLock();
            SoundManager.instance.effect_CatHappy();
            m_OCat.GetComponent<OBJCatController>().cathappymusic();
            DOTween.Sequence()
                .AppendInterval(1.55f)
                .AppendCallback(delegate ()
                {
                    GameManager.instance.GameClear();
                }).Play();
        }
    }

    private void m_Oduihua01Select(int which, bool isshow)
    {
        // which is 1-based, so which = 2 selects child index 1 of m_Oduihua01, and isshow sets
        // that child's first child active. A value outside the child count makes GetChild throw
        // before resultCatZaoxing runs.
        m_Oduihua01.transform.GetChild(which - 1).GetChild(0).gameObject.SetActive(isshow);
        resultCatZaoxing();
    }

}
