/*
 * Runs one level's puzzle by reacting to notifications: inventory images dropped onto scene
 * objects, cat clicks and camera scene changes. Each outcome is a DOTween sequence of timed
 * callbacks that animate the actors and then call GameManager to win or lose. The public
 * isDogCiTieReady flag ties two drop handlers together. The blue-paint drop onto the dog sets it,
 * and the later CiTieBlue drop onto the girl reads it to choose between the lose and win endings.
 * Outcomes that end the level first call GameLock on DaysController so no other input interferes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Day25Controller : MonoBehaviour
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
    public GameObject m_Opengwuguan;
    public GameObject m_OpengwuguanDog;
    public GameObject m_ODemuDog;
    /// <summary>
    /// Starts false. Only the dog branch of onDragEventHandle sets it, 1.6 s after that drop. The
    /// CiTieBlue branch reads it 2.1 s, 4.1 s and 5.1 s into its own sequence.
    /// </summary>
    public bool isDogCiTieReady;

    // Use this for initialization
    void Start()
    {
        // Each notification name matches a handler method in this class. The left scene button
        // starts disabled and is enabled only once the camera reports the right scene.
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        this.GetComponent<DaysController>().setLeftBtnDisable();
    }

    void SceneChange(Notification note)
    {
        Debug.Log("SceneChange");
        // The sender must carry a gameCameraController. Any state other than right or middle
        // leaves the button as it is.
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

    void onDragEventHandle(Notification note)
    {
        // The sender's OBJColliderEventHandle supplies the dragged image (selfOBJ) and the scene
        // object it landed on (otherOBJ).
        GameObject self_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject other_OBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + self_OBJ.name);
        Debug.Log(" the obj is :" + other_OBJ.name);

        // Only the part of the image name before the first underscore is compared, so
        // "Imageitem42lansepengtuliao_2" matches. A name with no underscore is compared whole.
        if (self_OBJ.name.Split('_')[0] == "Imageitem42lansepengtuliao" && other_OBJ.name == "OBJdogdemu")
        {
            Destroy(self_OBJ);//move has bug

            // This branch does not lock the game, so play continues while the effect runs, and the
            // girl branches can still be triggered afterwards.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                m_OpengwuguanDog.SetActive(true);
                m_OpengwuguanDog.GetComponent<AudioSource>().Play();
                Transform water = m_OpengwuguanDog.transform.GetChild(0);
                water.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                // Alpha runs from 0 to 1 in 0.2 s and yoyos four times, 0.8 s in all. It ends back
                // at 0 because an even yoyo count finishes on the start value.
                DOTween.To(() => water.GetComponent<tk2dSprite>().color, x => water.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 1), 0.2f).SetLoops(4, LoopType.Yoyo)
                .SetEase(Ease.InOutSine);

            }).AppendInterval(1.55f).AppendCallback(() =>
            {
                m_OpengwuguanDog.SetActive(false);
                // Children 0 and 1 of the dog are swapped to show its second pose. The flag is
                // raised last, at 0.05 + 1.55 = 1.6 s after the drop.
                GameObject normal = m_ODemuDog.transform.GetChild(0).gameObject;
                GameObject angry = m_ODemuDog.transform.GetChild(1).gameObject;
                normal.SetActive(false);
                angry.SetActive(true);

                isDogCiTieReady = true;
            }).Play();
        }

        else if (self_OBJ.name.Split('_')[0] == "Imageitem42lansepengtuliao" && other_OBJ.name == "OBJActorGirl")
        {
            Destroy(self_OBJ);
            this.GetComponent<DaysController>().GameLock();

            // Same fade effect as the dog branch, aimed at the girl instead: her reaction plays at
            // 0.6 s and the level is lost at 1.05 s.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                m_Opengwuguan.SetActive(true);
                m_Opengwuguan.GetComponent<AudioSource>().Play();
                Transform water = m_Opengwuguan.transform.GetChild(0);
                water.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                DOTween.To(() => water.GetComponent<tk2dSprite>().color, x => water.GetComponent<tk2dSprite>().color = x, new Color(1, 1, 1, 1), 0.2f).SetLoops(4, LoopType.Yoyo)
                .SetEase(Ease.InOutSine);

            }).AppendInterval(0.55f).AppendCallback(() =>
            {
                m_OActorGirl.GetComponent<OBJGirlController>().girlPengwuguan();
            }).AppendInterval(0.45f).AppendCallback(()=> {
                Debug.Log("gamelose 25-1");
                GameManager.instance.GameLose(25, 1);
            }).Play();
        }

        else if (self_OBJ.name.Split('_')[0] == "Imageitem34CiTieBlue" && other_OBJ.name == "OBJActorGirl")
        {
            Destroy(self_OBJ);
            this.GetComponent<DaysController>().GameLock();
            // Timeline from the drop: at 0.05 s the girl starts a 2 s walk, at 0.45 s the camera
            // pans left, at 2.05 s she stops and child 0 is shown, at 2.1 s the dog reacts, at 4.1
            // s comes the lose call or the cat, and at 5.1 s the clear.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                m_OActorGirl.transform.localScale = new Vector3(1,1,1);

                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzwalk");
                m_OActorGirl.transform.DOLocalMove(new Vector3(3.128261f, -0.6641349f, 0.0f), 2).SetEase(Ease.OutSine);
            }).AppendInterval(0.4f).AppendCallback(() =>
            {
                m_gameCamera.GetComponent<gameCameraController>().moveToLeftScene();
            }).AppendInterval(1.6f).AppendCallback(() =>
            {
                //女孩口含磁铁
                m_OActorGirl.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzidle");
                GameObject ciTie_O = m_OActorGirl.transform.GetChild(0).gameObject;
                ciTie_O.SetActive(true);
            }).AppendInterval(0.05f).AppendCallback(() =>
            {
                // The flag is read when this callback runs, 2.1 s after the drop, not at the
                // moment of the drop.
                if(isDogCiTieReady == false)
                {
                    //普通狗直接跑到女孩面前，没有被磁铁吸引成功
                    m_ODemuDog.transform.DOMove(new Vector3(1.068731f, -0.8456507f, 0.0f), 0.25f).SetEase(Ease.InSine).OnComplete(()=> {
                        m_ODemuDog.GetComponent<tk2dSpriteAnimator>().Play("demuAngry");
                        m_ODemuDog.GetComponent<AudioSource>().Play();
                    });
                    
                }else{

                    m_ODemuDog.GetComponent<tk2dSpriteAnimator>().Play("demuAngry");
                    m_ODemuDog.GetComponent<AudioSource>().Play();
                    m_ODemuDog.transform.DOMove(new Vector3(-13.31f, -0.8456507f, 0.0f), 1f).SetEase(Ease.InSine);
                }

            }).AppendInterval(2f).AppendCallback(() =>
            {
                if (isDogCiTieReady == false)
                {
                    Debug.Log("gamelose 25-2");
                    GameManager.instance.GameLose(25, 2);
                }else{

                    m_OCat.transform.DOMove(new Vector3(-2.705f, -2.227f, 2.0f), 0.4f);
                    m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
                    SoundManager.instance.effect_CatHappy();

                 }

            }).AppendInterval(1.0f).AppendCallback(()=> {

                // On the lose path nothing happens here, because GameLose was already called one
                // second earlier.
                if (isDogCiTieReady == false)
                {
                }else{

                    GameManager.instance.GameClear();
                }
            }).Play();

        }

        else
        {
            // Any other pairing hands the image back by posting "onClicked" with its RectTransform
            // as sender after 0.05 s.
            DOTween.Sequence().AppendInterval(0.05f).AppendCallback(() =>
            {
                NotificationCenter.DefaultCenter().PostNotification(self_OBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
            }).Play();

        }
    }

    void CatClicked(Notification note)
    {
        // Cat clicks are ignored unless the object on m_OELongzi reports its door as opened.
        if(m_OELongzi.GetComponent<OBJlongziController>().mDoorState == OBJlongziController.DoorState.opened)
        {
            this.GetComponent<DaysController>().GameLock();

            //Cat
            m_OCat.GetComponent<OBJCatController>().catsitdown();

            // Timeline: at 0.01 s the girl animation and a 2 s move start; at 2.11 s she shrinks
            // to 0.8, plays the win animation and the cat is hidden; at 3.21 s GameClear is
            // called.
            DOTween.Sequence().AppendInterval(0.01f).AppendCallback(() =>
            {
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
                m_OActorGirl.transform.DOLocalMove(new Vector3(1.871818f, 0.8316305f, 0.0f), 2).SetEase(Ease.OutSine);
            }).AppendInterval(2.1f).AppendCallback(() =>
            {
                m_OActorGirl.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlWinGame");
                m_OCat.SetActive(false);
            }).AppendInterval(1.1f).AppendCallback(() =>
            {
                    GameManager.instance.GameClear();
            }).Play();

        }
    }
}
