/*
 * Runs a level in which three balloon images must be dropped onto OBJdashu. The third drop raises
 * that object, plays the two m_SpriteZhuzi animations and walks the girl in for a timed GameClear.
 * qiqiuNum counts accepted balloons and picks which child of the target to show next.
 * m_Imageitem46qiqiu02 starts with its collider off. It becomes draggable only 13 s after an
 * OBJrightchuanglian notification arrives while the right window is in the glass state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day27Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;

    public GameObject m_SpriteZhuziLeft;
    public GameObject m_SpriteZhuziRight;

    /// <summary>
    /// Count of accepted balloons. It is also the index of the next child of the target to show, so
    /// the drops fill children 0, 1 and 2 in turn.
    /// </summary>
    int qiqiuNum = 0;

    public GameObject m_Imageitem46qiqiu02;

    public GameObject m_OBJWindow;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
         
       NotificationCenter.DefaultCenter().AddObserver(this, "OBJrightchuanglian");
        // Keeps this balloon from being dragged until OBJrightchuanglian turns its collider back
        // on.
        m_Imageitem46qiqiu02.GetComponent<BoxCollider>().enabled = false;
    }
    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // Only logs. Unlike the other levels, this one never touches the left scene button.
        if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene");
        }else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
        }
    }


    void OBJrightchuanglian(Notification note){

        // Any other window state ignores the notification. Each qualifying notification starts its
        // own sequence: "qiqiupiao" plays at 10 s and the collider comes on at 13 s.
        if (m_OBJWindow.GetComponent<OBJwindow27Controller>().mWindowsRightState == OBJwindow27Controller.WindowState.windows_Glass)
        {
        Debug.Log("触发触发");
        DOTween.Sequence().AppendInterval(10.0f).AppendCallback(()=> {
            m_Imageitem46qiqiu02.GetComponent<Animation>().Play("qiqiupiao");
        }).AppendInterval(3.0f).AppendCallback(()=> {
            m_Imageitem46qiqiu02.GetComponent<BoxCollider>().enabled = true;
        }).Play();

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void onDragEventHandle(Notification note)
    {
        GameObject self_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject other_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + self_OBJ.name);
        Debug.Log(" the obj is :" + other_OBJ.name);

        // All three balloon prefixes count the same, so the order of the drops does not matter.
        if ((self_OBJ.name.Split('_')[0] == "Imageitem46qiqiu01" && other_OBJ.name == "OBJdashu")
        || (self_OBJ.name.Split('_')[0] == "Imageitem46qiqiu02" && other_OBJ.name == "OBJdashu")
            || (self_OBJ.name.Split('_')[0] == "Imageitem46qiqiu03" && other_OBJ.name == "OBJdashu"))
        {
            Destroy(self_OBJ);//move has bug

            //大鼠接住气球
            other_OBJ.transform.GetChild(qiqiuNum).gameObject.SetActive(true);
            qiqiuNum += 1;

            // Timeline after the third drop: the target rises to local Y 10 over 2.1 s. At 0.05 s
            // the zhuzi animations play, at 2.1 s the girl starts a 2 s walk, at 4.1 s she
            // shrinks, plays the win animation and the cat is destroyed, and at 5.1 s GameClear is
            // called.
            if (qiqiuNum == 3)
            {
                other_OBJ.transform.DOLocalMoveY(10, 2.1f);
                DOTween.Sequence().AppendInterval(0.05f).AppendCallback(()=> {

                    //蜡烛从洞中出来
                    m_SpriteZhuziLeft.GetComponent<Animation>().Play("zhuziup");
                    m_SpriteZhuziRight.GetComponent<Animation>().Play("zhuzidown");

                }).AppendInterval(2.05f).AppendCallback(()=> {
                    //女孩走到蜡烛前，许愿
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzwalk");
                    m_OActorGirl.transform.DOLocalMove(new Vector3(1.8f, -1.5f, 0.0f), 2).SetEase(Ease.Linear);

                }).AppendInterval(2.0f).AppendCallback(()=> {
                    m_OActorGirl.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzWinGame");
                    Destroy(m_OCat);
                }).AppendInterval(1).AppendCallback(()=> {
                    GameManager.instance.GameClear();
                }).Play();
            }


            return;

        }
        else if (self_OBJ.name.Split('_')[0] == "Imageitem45cell02" && other_OBJ.name == "OBJdashu")
        {
        }
        else
        {
             // Other pairings are handed back after 0.05 s. A cell02 image dropped on OBJdashu
             // lands in the empty branch above and is neither destroyed nor handed back.
             DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(),"onClicked");
             }).Play(); 
        }
    }

    void CatClicked(Notification note)
    {
    }
}
