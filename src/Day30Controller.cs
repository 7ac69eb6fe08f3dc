/*
 * Runs the three-box puzzle by reacting to NotificationCenter messages. Start shuffles the
 * contents 1, 2 and 3 across the three boxes. onDragEventHandle routes each drop by the names of
 * the dragged and target objects: Imageitem30Jiaodai makes a box ready, dropping a box on
 * OBJXguangji records it in m_OonTheTableBox and selectIndex, and Imageitem43shoushudao on a ready
 * box calls resultOpenBox. The OBJXguangjikaiguanOn/Off handlers pass selectIndex to the TV.
 * DashuClicked takes a box back off the table, and resultOpenBox ends the round with a clear or a
 * loss after 2.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Day30Controller : MonoBehaviour
{

    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;
    public GameObject m_guizi;
    public GameObject m_XguangjiKaiguan;
    public GameObject m_OBJTV;
    public GameObject m_Obox01;
    public GameObject m_Obox02;
    public GameObject m_Obox03;
    public GameObject m_Xguangji;

    public enum XPicContent
    {
        none,
        dog,
        dashu,
        cat
    }


    /// <summary>
    /// Content id of the box now on OBJXguangji (1, 2 or 3), or 0 when none; it starts at the int
    /// default 0 and flashShow receives it.
    /// </summary>
    private int selectIndex;

    /// <summary>
    /// Pool of ids drawn from in Start. It is empty once n1 to n3 are set.
    /// </summary>
    public List<int> boxlist;

    /// <summary>
    /// Content ids of m_Obox01, m_Obox02 and m_Obox03 in that order; together they are a
    /// permutation of 1, 2 and 3.
    /// </summary>
    int n1;
    int n2;
    int n3;
    /// <summary>
    /// Box currently placed on OBJXguangji, or null. The drop onto OBJXguangji sets it and
    /// DashuClicked clears it.
    /// </summary>
    public GameObject m_OonTheTableBox;

    public XPicContent mXPicContent;

    /// <summary>
    /// Each flag is set by the Imageitem30Jiaodai drop on the matching box; the
    /// Imageitem43shoushudao drop on that box is refused while it is false.
    /// </summary>
    public bool isBox01Ready;
    public bool isBox02Ready;
    public bool isBox03Ready;

    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        NotificationCenter.DefaultCenter().AddObserver(this, "OBJXguangjikaiguanOn");
        NotificationCenter.DefaultCenter().AddObserver(this, "OBJXguangjikaiguanOff");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");


        // Three draws without replacement give each box a different id, so exactly one box holds
        // content 2, the winning one in resultOpenBox.
        boxlist = new List<int>();
        boxlist.Add(1);
        boxlist.Add(2);
        boxlist.Add(3);
        n1 = getRandomIntFromList(boxlist);
        n2 = getRandomIntFromList(boxlist);
        n3 = getRandomIntFromList(boxlist);
        Debug.Log(n1 + " ");
        Debug.Log(n2 + " ");
        Debug.Log(n3 + " ");
        m_Obox01.GetComponent<OBJdashuController>().contentID = n1;
        m_Obox02.GetComponent<OBJdashuController>().contentID = n2;
        m_Obox03.GetComponent<OBJdashuController>().contentID = n3;
    }

    public int getRandomIntFromList(List<int> c_list)
    {
        // Random.Range with ints excludes the upper bound, so the index is valid while the list is
        // non-empty. Example: [1,2,3] with index 1 returns 2 and leaves [1,3]; index 0 then
        // returns 1 and leaves [3]; the last draw returns 3.
        int randomlistIndex = Random.Range(0, boxlist.Count);
        int safeNumber = boxlist[randomlistIndex];
        boxlist.RemoveAt(randomlistIndex);
        return safeNumber;
    }

    void OBJXguangjikaiguanOn(Notification note)
    {
        Debug.Log("OBJXguangjikaiguanOn");
        // Shows the content of the box on the table, or 0 after DashuClicked has removed it.
        m_OBJTV.GetComponent<OBJTVcontroller>().flashShow(selectIndex);
    }

    void OBJXguangjikaiguanOff(Notification note)
    {
        Debug.Log("OBJXguangjikaiguanOff");
        m_OBJTV.GetComponent<OBJTVcontroller>().flashHiden();
    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // Only logs which of the three scene states the sending camera reports; no state changes
        // here.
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
        // The sender carries both colliding objects: selfOBJ is the dragged item and otherOBJ is
        // the object it was dropped on.
        GameObject image_obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject image_obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + image_obj01.name);
        Debug.Log(" the obj is :" + image_obj02.name);
        // Dragged names are compared by the text before the first '_', so "Imageitem30Jiaodai_2"
        // still matches. Target names are compared in full, except in the Imageitem43shoushudao
        // branches.
        if (image_obj01.name.Split('_')[0] == "Imageitem30Jiaodai" && image_obj02.name == "Imageitem31Xiangzibox")
        {
            image_obj02.GetComponent<OBJdashuController>().dashuJiaodai();
            // After a 0.1 s delay, following dashuJiaodai, the box becomes packaged and pickable,
            // the used item gets "onClicked", and isBox01Ready is set.
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate()
            {
                image_obj02.GetComponent<OBJCanPickUpActorController>().enabled = true;
                image_obj02.GetComponent<OBJdashuController>().mDashuState = OBJdashuController.DashuState.dashu_Packaged;
                NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                isBox01Ready = true;
              
            }
            ).Play();
        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem30Jiaodai" && image_obj02.name == "Imageitem31Xiangzibox02")
        {
            image_obj02.GetComponent<OBJdashuController>().dashuJiaodai();
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate()
            {
                // For boxes 2 and 3, pickup is enabled here only when m_Obox01 compares equal to
                // null (Unity also reports destroyed objects as null). Otherwise DashuClicked
                // makes the same m_Obox01 test when the box is clicked.
                if(m_Obox01 == null)
                {
                    image_obj02.GetComponent<OBJCanPickUpActorController>().enabled = true;
                }
                image_obj02.GetComponent<OBJdashuController>().mDashuState = OBJdashuController.DashuState.dashu_Packaged;
                NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                isBox02Ready = true;


            }
            ).Play();
        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem30Jiaodai" && image_obj02.name == "Imageitem31Xiangzibox03")
        {
            image_obj02.GetComponent<OBJdashuController>().dashuJiaodai();
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate()
            {
                if (m_Obox01 == null)
                {
                    image_obj02.GetComponent<OBJCanPickUpActorController>().enabled = true;
                }
                image_obj02.GetComponent<OBJdashuController>().mDashuState = OBJdashuController.DashuState.dashu_Packaged;
                NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                isBox03Ready = true;

            }
            ).Play();
        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem31Xiangzibox" && image_obj02.name == "OBJXguangji")
        {
            // Every box goes to the same fixed position. selectIndex takes that box's id, and the
            // OBJXguangji collider stays off until DashuClicked removes the box.
            image_obj01.transform.position = new Vector3(13.20415f, -0.4715781f, 0);
            selectIndex = n1;
            m_OonTheTableBox = image_obj01;
            m_Xguangji.GetComponent<BoxCollider>().enabled = false;

        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem31Xiangzibox02" && image_obj02.name == "OBJXguangji")
        {
            image_obj01.transform.position = new Vector3(13.20415f, -0.4715781f, 0);
            selectIndex = n2;
            m_OonTheTableBox = image_obj01;
            m_Xguangji.GetComponent<BoxCollider>().enabled = false;

        }
        else if (image_obj01.name.Split('_')[0] == "Imageitem31Xiangzibox03" && image_obj02.name == "OBJXguangji")
        {
            image_obj01.transform.position = new Vector3(13.20415f, -0.4715781f, 0);
            selectIndex = n3;
            m_OonTheTableBox = image_obj01;
           
            m_Xguangji.GetComponent<BoxCollider>().enabled = false;

        }

        else if (image_obj02.name.Split('_')[0] == "Imageitem31Xiangzibox" && image_obj01.name.Split('_')[0] == "Imageitem43shoushudao")
        {

            // Refusal paths: an unready box sends "onClicked" for the dragged item, and an empty
            // table sends it for the target box instead. Both return before anything is destroyed.
            if (isBox01Ready == false)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                    ).Play();
                return;
            }



            if (m_OonTheTableBox == null)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj02.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                    ).Play();
                return;
            }

            // The item is consumed. The outcome comes from this box's id n1, while the animation
            // plays on m_OonTheTableBox.
            Destroy(image_obj01);
            resultOpenBox(n1);
        }
        else if (image_obj02.name.Split('_')[0] == "Imageitem31Xiangzibox02" && image_obj01.name.Split('_')[0] == "Imageitem43shoushudao")
        {
            if (isBox02Ready == false)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                       ).Play();
                return;
            }

            if (m_OonTheTableBox == null)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj02.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                    ).Play();
                return;
            }
            Destroy(image_obj01);
            resultOpenBox(n2);
        }
        else if (image_obj02.name.Split('_')[0] == "Imageitem31Xiangzibox03" && image_obj01.name.Split('_')[0] == "Imageitem43shoushudao")
        {
            if (isBox03Ready == false)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                        ).Play();
                return;
            }

            if (m_OonTheTableBox == null)
            {
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
                {
                    NotificationCenter.DefaultCenter().PostNotification(image_obj02.gameObject.GetComponent<RectTransform>(), "onClicked");
                }
                    ).Play();
                return;
            }
            Destroy(image_obj01);
            resultOpenBox(n3);
        }
        else
        {
            // Any pairing not matched above posts "onClicked" for the dragged item after 0.05 s,
            // as the refusal paths do.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate()
            {
                NotificationCenter.DefaultCenter().PostNotification(image_obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
            ).Play();
        }
    }

    /// <summary>
    /// Locks the game, plays the reveal for content n on the table box, and after 2.5 s decides the
    /// result. Nothing in this method unlocks the game.
    /// </summary>
    void resultOpenBox(int n)
    {
        GetComponent<DaysController>().GameLock();
        bool bResult = false;
        // Sorting order 10 draws this sprite above sprites with lower orders.
        m_OonTheTableBox.GetComponent<tk2dSprite>().SortingOrder = 10;
        // Only content 2 wins. n = 2 gives showdashucat and GameClear; n = 3 gives playShow, then
        // GameLose(30, 2); n = 1 gives showdashudog, then GameLose(30, 1). Any other n, such as 0,
        // shows nothing and ends nothing.
        switch (n)
        {
            case 3:
                m_OonTheTableBox.GetComponent<OBJdashuController>().playShow();
                break;
            case 2:
                m_OonTheTableBox.GetComponent<OBJdashuController>().showdashucat();
                bResult = true;
                break;
            case 1:
                m_OonTheTableBox.GetComponent<OBJdashuController>().showdashudog();
                break;
            default:
                break;
        }


        DOTween.Sequence().AppendInterval(2.5f).AppendCallback(delegate()
        {
            if (bResult)
            {
                GameManager.instance.GameClear();
            }
            else
            {


                switch (n)
                {
                    case 3:
                        Debug.Log("gamelose 30-2");
                        GameManager.instance.GameLose(30, 2);
                        break;
                    case 1:
                        Debug.Log("gamelose 30-1");
                        GameManager.instance.GameLose(30, 1);
                        break;
                    default:
                        break;
                }
            }


        }
                ).Play();
    }

    void CatClicked(Notification note)
    {
    }

    void DashuClicked(Notification note)
    {
        Debug.Log(note.sender.name);
        // A packaged box becomes pickable once m_Obox01 is null. While m_Obox01 still exists,
        // clicking a closed box plays its reveal and loses with GameLose(30, 3) after 2.5 s.
        if(m_Obox01==null && note.sender.GetComponent<OBJdashuController>().mDashuState == OBJdashuController.DashuState.dashu_Packaged)
        {
            note.sender.GetComponent<OBJCanPickUpActorController>().enabled = true;
            NotificationCenter.DefaultCenter().PostNotification(note.sender.gameObject.GetComponent<RectTransform>(), "onClicked");
        }
        else if(m_Obox01 != null && note.sender.GetComponent<OBJdashuController>().mDashuState == OBJdashuController.DashuState.dashu_Closed)
        {
            GetComponent<DaysController>().GameLock();
            note.sender.GetComponent<OBJdashuController>().playShow();
            DOTween.Sequence().AppendInterval(2.5f).AppendCallback(delegate()
            {
                GameManager.instance.GameLose(30,3);
            }
      ).Play();
        }


        // Runs after the checks above, whichever of them matched.
        if(m_OonTheTableBox == null)
        {
            return;
        }

        // Clicking the box on the table (same name prefix) sends it "onClicked", clears the table,
        // resets selectIndex to 0 and re-enables the OBJXguangji collider for another box.
        if (m_OonTheTableBox.name.Split('_')[0] == note.sender.name.Split('_')[0])
        {
            NotificationCenter.DefaultCenter().PostNotification(m_OonTheTableBox.gameObject.GetComponent<RectTransform>(), "onClicked");
            m_OonTheTableBox = null;
            selectIndex = 0;
            m_Xguangji.GetComponent<BoxCollider>().enabled = true;
        }
    }



}
