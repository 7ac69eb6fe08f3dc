/*
 * Runs a level in which one of three cell images and then a second image are dropped onto
 * m_Oshiguanjia. The second image is revealed only after a cutting animation. Notifications drive
 * everything: drops, clicks and scene changes. mCellState records which cell image was accepted
 * and decides which OBJShiguanjiaController play method the second image triggers. An overlay
 * layer is opened by XianWeiJingClicked and closed by the public button callback, and the left
 * scene button is toggled along with it. Clicking m_Ohuapeng instead locks the game and loses the
 * level 2 s later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day26Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_gameCamera;
    public GameObject m_Oshiguanjia;
    public GameObject m_Ohuapeng;//gamelose
    public GameObject m_xianweijingOBJLayer;


    //声明变量
    public GameObject m_ODonghua43shoushudao;
    public GameObject Imageitem44qiepianmogu;
    /// <summary>
    /// Starts at NoCell and moves to one of the cellNNready values on the first accepted cell drop.
    /// Nothing in this class sets it back.
    /// </summary>
    public CellState mCellState;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        NotificationCenter.DefaultCenter().AddObserver(this, "XianWeiJingClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "HuaPengClicked");

        this.GetComponent<DaysController>().setLeftBtnDisable();

        // Both objects stay hidden until the cutting branch of onDragEventHandle brings them in.
        Imageitem44qiepianmogu.SetActive(false);
        m_ODonghua43shoushudao.SetActive(false);
        mCellState = CellState.NoCell;
    }
    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene");
            this.GetComponent<DaysController>().setLeftBtnEnable();
        }else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");
            this.GetComponent<DaysController>().setLeftBtnDisable();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Undoes XianWeiJingClicked: hides the overlay and enables the left scene button, whichever
    /// scene the camera is showing.
    /// </summary>
    public void callback_btnCloseXianWeiJing()
    {
        m_xianweijingOBJLayer.SetActive(false);
        this.GetComponent<DaysController>().setLeftBtnEnable();
    }

    void XianWeiJingClicked(Notification note)
    {
        Debug.Log("XianWeiJingClicked");
        m_xianweijingOBJLayer.SetActive(true);
        this.GetComponent<DaysController>().setLeftBtnDisable();
    }

    void onDragEventHandle(Notification note)
    {
        GameObject self_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject other_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + self_OBJ.name);
        Debug.Log(" the obj is :" + other_OBJ.name);

         // A cell image is accepted only while no cell is loaded. The first one is consumed,
         // records its state and plays "shiguan" on the target. Any later cell drop is handed back
         // through "onClicked".
         if (self_OBJ.name.Split('_')[0] == "Imageitem45cell01" && other_OBJ.name == "OBJShiguanjia")
        {
            if(mCellState == CellState.NoCell) {
                Destroy(self_OBJ);//move has bug
                mCellState = CellState.cell01ready;
                other_OBJ.GetComponent<tk2dSpriteAnimator>().Play("shiguan");
             }else{
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
             }
        }

         else if (self_OBJ.name.Split('_')[0] == "Imageitem45cell02" && other_OBJ.name == "OBJShiguanjia")
        {
            if (mCellState == CellState.NoCell)
            {
                Destroy(self_OBJ);//move has bug
                mCellState = CellState.cell02ready;
                other_OBJ.GetComponent<tk2dSpriteAnimator>().Play("shiguan");
            }else{
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
             }
        }

        else if (self_OBJ.name.Split('_')[0] == "Imageitem45cell03" && other_OBJ.name == "OBJShiguanjia")
        {
            if (mCellState == CellState.NoCell)
            {
                Destroy(self_OBJ);//move has bug
                mCellState = CellState.cell03ready;
                other_OBJ.GetComponent<tk2dSpriteAnimator>().Play("shiguan");
            }else{
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
             }
        }

        else if (self_OBJ.name.Split('_')[0] == "Imageitem44qiepianmogu" && other_OBJ.name == "OBJShiguanjia")
        {
            // The second image needs a loaded cell and picks the play method that matches it. With
            // NoCell it is handed back. The enum has four values, so every state is covered.
            if (mCellState == CellState.cell01ready)
            { 
                Destroy(self_OBJ);//move has bug
                m_Oshiguanjia.GetComponent<OBJShiguanjiaController>().playcell01Dashu();
            }
            else if (mCellState == CellState.cell02ready)
            {
                Destroy(self_OBJ);//move has bug
                m_Oshiguanjia.GetComponent<OBJShiguanjiaController>().playcell02QiE();
            }
            else if (mCellState == CellState.cell03ready)
            {
                Destroy(self_OBJ);//move has bug
                m_Oshiguanjia.GetComponent<OBJShiguanjiaController>().playcell03Cat();
            }else if (mCellState == CellState.NoCell){
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
        }

        else if (self_OBJ.name.Split('_')[0] == "Imageitem43shoushudao" && other_OBJ.name == "OBJHuapengSmall")
        {
            Destroy(self_OBJ);
            Debug.Log("播放切蘑菇动画");
            // The BoxCollider on m_Ohuapeng is switched off and the game is locked before the 0.8
            // s move starts.
            m_Ohuapeng.GetComponent<BoxCollider>().enabled = false;
            this.GetComponent<DaysController>().GameLock();

            m_ODonghua43shoushudao.SetActive(true);
            // When the move ends, the revealed image is announced through "onClicked", the same
            // way returned images are, before the animation object is destroyed.
            m_ODonghua43shoushudao.transform.DOMove(new Vector3(0.7926441f, -1.600071f, 0.0f), 0.8f).SetEase(Ease.OutSine).OnComplete(() => {

                //电影手术刀切完蘑菇
                Imageitem44qiepianmogu.SetActive(true);
                NotificationCenter.DefaultCenter().PostNotification(Imageitem44qiepianmogu.GetComponent<RectTransform>(), "onClicked");
                Destroy(m_ODonghua43shoushudao);
                m_Ohuapeng.GetComponent<tk2dSpriteAnimator>().Play("cut");
            });
        }

        else
        {
            // Unmatched pairings are handed back after 0.05 s.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
        }
    }

    void CatClicked(Notification note)
    {
    }

    void HuaPengClicked(Notification note)
    {
        // The sound starts 0.45 s in and GameLose(26, 1) follows at 2 s. The lock keeps other
        // input out in the meantime.
        m_Ohuapeng.GetComponent<AudioSource>().PlayDelayed(0.45f);
        this.GetComponent<DaysController>().GameLock();

        DOTween.Sequence().AppendInterval(2.0f).AppendCallback(() =>
        {
            Debug.Log("gamelose 26-1");
            GameManager.instance.GameLose(26, 1);

        }
        ).Play();
    }

    /// <summary>
    /// Which cell image m_Oshiguanjia holds. NoCell is the only state that accepts a cell drop.
    /// </summary>
    public enum CellState
    {
        NoCell,
        cell01ready,
        cell02ready,
        cell03ready
    }
}
