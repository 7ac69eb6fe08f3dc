/*
 * A level controller that registers for notifications in Start, opens m_qukuanjiLayer when that
 * object is clicked, and hands out the big money item when the right-hand ATM click arrives.
 * Dragged items are matched by the part of their name before the first underscore and by the
 * target's full name. Hammer drops end in losses 40-1, 40-2 or 40-4; money02 on OBJdashu opens the
 * cat box and clears the level, and money01 there ends in loss 40-3. Every ending path locks the
 * game first, and any pair not listed goes back out as an "onClicked" notification.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day40Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;//背包的控制器
    public GameObject m_OActorGirl;//女孩
    public GameObject m_ODashu;//大叔
    public GameObject m_OCat;//猫
    public GameObject m_gameCamera;//相机
    public GameObject m_guizi;//柜子
    public GameObject m_qukuanjiLayer;//取款机
    public GameObject m_qrcodeLayer;
    public GameObject m_Computer;
    public GameObject m_bigMoney;
    public GameObject m_smallMoney;

    public GameObject m_maoxiangzi;
    public GameObject m_police;

	void Start ()
    {
        //初始化观察者
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this,"onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this,"MaoziClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");
        NotificationCenter.DefaultCenter().AddObserver(this, "qukuanjiClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "ATMClickedRight");
    }

    void qukuanjiClicked(Notification note)
    {
        // Only activates the layer; nothing in this class turns it off.
        m_qukuanjiLayer.gameObject.SetActive(true);
    }

    void ATMClickedRight(Notification note)
    {
        Debug.Log("give Money");
        m_bigMoney.SetActive(true);
        // The money is activated first, so it exists when, 0.2 s later, it is posted as the sender
        // of "onClicked".
        DOTween.Sequence().AppendInterval(0.2f).AppendCallback(()=>{NotificationCenter.DefaultCenter().PostNotification(m_bigMoney.gameObject.GetComponent<RectTransform>(), "onClicked");}).Play();

    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            //右场景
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

    void Update ()
    {
	}
    void onDragEventHandle(Notification note)
    {
        GameObject image = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + image.name);
        Debug.Log(" the obj is :" + obj.name);
        
        if (image.name.Split('_')[0] == "Imageitem16Chuizi" && obj.name =="OBJmaoxiangzi")
        {
            // Timeline: the hammer tilts to 45° over 0.5 s, then swings to -15° in 0.15 s; when
            // the swing ends at 0.65 s the police start moving to (-2, 0) and arrive at 1.15 s,
            // and loss 40-1 is reported at 1.5 s.
            m_ODashu.transform.GetChild(0).gameObject.SetActive(false);
            m_ODashu.GetComponent<tk2dSpriteAnimator>().Play("doctorDashuShengqi");
            // Sorting order 5 is set before the hammer is moved, so it is drawn above the sprites
            // it is placed over.
            image.GetComponent<tk2dSprite>().SortingOrder = 5;
            image.transform.position = new Vector3(1.180197f,0.7053959f,2);
            image.transform.DORotate(new Vector3(0,0,45),0.5f,RotateMode.Fast);
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{image.transform.DORotate(new Vector3(0,0,-15),0.15f,RotateMode.Fast).OnComplete(()=>
            {
                m_police.transform.DOMove(new Vector3(-2,0,0),0.5f);
            });}).AppendInterval(1.0f).AppendCallback(()=>{
                Debug.Log("gamelose 40-1");
                    GameManager.instance.GameLose(40, 1);
                }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem16Chuizi" && obj.name == "OBJqukuanji")
        {
            // Same swing and timing as the OBJmaoxiangzi branch, with a hammer position and police
            // target that match the OBJqukuanji location; ends in loss 40-2.
            image.GetComponent<tk2dSprite>().SortingOrder = 5;
            image.transform.position = new Vector3(-15.01038f, 4.223349f, 2);
            image.transform.DORotate(new Vector3(0,0,45),0.5f,RotateMode.Fast);
            this.GetComponent<DaysController>().GameLock();
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{image.transform.DORotate(new Vector3(0,0,-15),0.15f,RotateMode.Fast).OnComplete(()=>
            {
                m_police.transform.DOMove(new Vector3(-16.22f,0,0),0.5f);
            });}).AppendInterval(1.0f).AppendCallback(()=>{
                Debug.Log("gamelose 40-2");
                    GameManager.instance.GameLose(40, 2);
                }).Play();

        }
        else if (image.name.Split('_')[0] == "Imageitem59iphone" && obj.name == "OBJComputer")
        {
            // Only the closed state blocks the phone: it is posted straight back as "onClicked",
            // without the 0.05 s delay used in the fallback, and return skips the Destroy. In any
            // other state the phone is used up and the QR layer is shown.
            if (m_Computer.GetComponent<OBJComputerController>().mComputerState == OBJComputerController.ComputerState.closed)
            {
                NotificationCenter.DefaultCenter().PostNotification(image.gameObject.GetComponent<RectTransform>(), "onClicked");
                return;
            }
            GameObject.Destroy(image);
            m_qrcodeLayer.SetActive(true);

        }
        else if (image.name.Split('_')[0] == "Imageitem58money02" && obj.name == "OBJdashu")
        {

            // The money is destroyed at once; at 0.5 s the OBJdashu child is hidden, the cat box
            // opens and the happy sound plays, and GameClear follows at 2.0 s.
            Destroy(image);
            this.GetComponent<DaysController>().GameLock();
            
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{m_ODashu.transform.GetChild(0).gameObject.SetActive(false);
            m_maoxiangzi.GetComponent<tk2dSpriteAnimator>().Play("maoxiangziOpen");
            SoundManager.instance.effect_CatHappy();}).AppendInterval(1.5f).AppendCallback(()=>
                {
                    GameManager.instance.GameClear();
                }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem58money01" && obj.name == "OBJdashu")
        {

            Destroy(image);
            this.GetComponent<DaysController>().GameLock();
            // Same timing as money02, but OBJdashu plays its angry animation and the level ends in
            // loss 40-3 at 2.0 s.
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{m_ODashu.transform.GetChild(0).gameObject.SetActive(false);
            m_ODashu.GetComponent<tk2dSpriteAnimator>().Play("doctorDashuShengqi");}).AppendInterval(1.5f).AppendCallback(()=>{
                Debug.Log("gamelose 40-3");
                    GameManager.instance.GameLose(40, 3);
                }).Play();
        }
        else if (image.name.Split('_')[0] == "Imageitem16Chuizi" && obj.name == "OBJdashu")
        {

            // This is tested after the OBJmaoxiangzi and OBJqukuanji hammer branches, and it is
            // the only hammer branch that destroys the item; it reports GameLose(40, 4).
            Destroy(image);
            this.GetComponent<DaysController>().GameLock();
            
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{m_ODashu.transform.GetChild(0).gameObject.SetActive(false);
            m_ODashu.GetComponent<tk2dSpriteAnimator>().Play("doctorDashuShengqi2");}).AppendInterval(1.5f).AppendCallback(()=>{
                Debug.Log("gamelose 40-3");
                    GameManager.instance.GameLose(40, 4);
                }).Play();
        }
        else
        {
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                NotificationCenter.DefaultCenter().PostNotification(image.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();
        }
    }
    
   

    void CatClicked(Notification note)
    {

    }

}
