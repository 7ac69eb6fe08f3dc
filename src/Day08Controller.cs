/*
 * Runs the day 8 puzzle scene through NotificationCenter observers, with an empty Update. A hammer
 * drop on OBJLiefeng sets isLiefengReady, which decides whether turning the switch off brings the
 * cat into view instead of Dashu and sets isCatReady. Dragging the flashlight moves a mask object
 * and checks its distance from a target point; the catch radius is smaller when the cat is ready.
 * The first drag that succeeds while the switch is off and the camera is on the middle scene ends
 * the day: GameClear if the cat was ready, otherwise GameLose(8, 1). Scene changes enable the
 * right button only on the left scene.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Day08Controller : MonoBehaviour
{
    public GameObject m_OimageitemPackageController;
    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    public GameObject m_Odog;
    public GameObject m_footprint;
    public GameObject m_Oclock;
    public GameObject m_Oweibolu;
    public GameObject m_gameCamera;
    public GameObject m_fadianji;
    public GameObject m_uiShoudiantongMengban;
    public GameObject m_kaiguan;
    /// <summary>
    /// Set by the hammer sequence; it decides which of Dashu or the cat the switch handlers move
    /// into view.
    /// </summary>
    private bool isLiefengReady = false;
    /// <summary>
    /// Guards the ending so that it is started only once, even if a drag notification is already
    /// being handled.
    /// </summary>
    private bool isReadyToWin = false;
    /// <summary>
    /// True only after KaiguanTurnOff runs with the crack ready; KaiguanTurnOn and the other
    /// KaiguanTurnOff branch clear it.
    /// </summary>
    private bool isCatReady = false;

    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashuClicked");

        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragOn");
        NotificationCenter.DefaultCenter().AddObserver(this, "ShouDianDragEnd");

        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOn");
        NotificationCenter.DefaultCenter().AddObserver(this, "KaiguanTurnOff");

        // The right button starts disabled, matching what SceneChange does for the middle scene.
        GetComponent<DaysController>().setRightBtnDisable();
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
            // The right button is disabled on the middle scene and enabled on the left scene; the
            // right scene leaves it as it was.
            GetComponent<DaysController>().setRightBtnDisable();
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
        {
            Debug.Log("leftScene");
            GetComponent<DaysController>().setRightBtnEnable();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Handles inventory drops, matching the dragged image by its name prefix before the first
    /// underscore and the target by its exact name; only the hammer on OBJLiefeng is accepted.
    /// </summary>
    void onDragEventHandle(Notification note)
    {
        GameObject sender = note.sender.gameObject;
        GameObject obj01 = sender.GetComponent<OBJColliderEventHandle>().selfOBJ;
        GameObject obj02 = sender.GetComponent<OBJColliderEventHandle>().otherOBJ;
        Debug.Log(" the image is :" + obj01.name);
        Debug.Log(" the obj is :" + obj02.name);

        if (obj01.name.Split('_')[0] == "Imageitem16Chuizi" && obj02.name == "OBJLiefeng")
        {
            Debug.Log("Imageitem16Chuizi");
            // Places the hammer and rotates it to 45 degrees over 0.5 seconds, then to -15 degrees
            // over 0.15 seconds; the crack effect starts at 0.65 seconds.
            obj01.transform.position = new Vector3(-3.632766f, 2.989798f, 2);
            obj01.transform.DORotate(new Vector3(0, 0, 45f), 0.5f, RotateMode.Fast);
            GetComponent<DaysController>().GameLock();
            Sequence sequceForliefeng = DOTween.Sequence()
                        .AppendInterval(0.5f)
                        .AppendCallback(() =>
                        {
                            obj01.transform.DORotate(new Vector3(0, 0, -15f), 0.15f, RotateMode.Fast);
                        })
                        .AppendInterval(0.15f)
                        .AppendCallback(() =>
                        {
                            SoundManager.instance.effect_LieFeng();
                            obj02.GetComponent<tk2dSpriteAnimator>().Play("liefeng");
                            GameObject.Destroy(obj01);
                            // The hammer is destroyed and the flag is set in the same callback
                            // that unlocks input, so the switch handlers see the crack only after
                            // the animation.
                            isLiefengReady = true;
                            GetComponent<DaysController>().GameUnLock();
                        });
            sequceForliefeng.Play();
        }
        else
        {
            // Any other drop returns the image after 0.05 seconds by posting onClicked for it.
            Sequence sequeceForMistake = DOTween.Sequence()
                        .AppendInterval(0.05f)
                        .AppendCallback(() =>
                        {
                            NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
                        });
            sequeceForMistake.Play();
        }
    }


    void CatClicked(Notification note)
    {

    }

    void DashuClicked(Notification note)
    {

    }

    /// <summary>
    /// Called while the flashlight is dragged: it moves the mask 3 units above the sender and tests
    /// for the ending.
    /// </summary>
    void ShouDianDragOn(Notification note)
    {
        Debug.Log(note.sender.name); 
        m_uiShoudiantongMengban.transform.position = note.sender.transform.position + new Vector3(0, 3f, 0f);
        // With the switch off, the dragged sender is deactivated, while the mask still follows and
        // the check below still runs.
        if(m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOff){
            note.sender.gameObject.SetActive(false);
        }

        // Catch radius around the local point (0, -100): if the mask ends up at (10, -90), its
        // distance is sqrt(100 + 100) ≈ 14.1, which passes both radii, while (20, -100) at
        // distance 20 passes only the 35 radius used when the cat isn't ready.
        float raduis;
        if(isCatReady){
            raduis = 15f;
        }else{
            raduis = 35f;
        }

        // localPosition is converted to Vector2 for GetDistance, so z is dropped, and the check is
        // made only while the camera shows the middle scene.
        if(GetDistance(m_uiShoudiantongMengban.transform.localPosition,new Vector2(0,-100)) <= raduis && m_gameCamera.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("Win **************");
            // The switch must be off for the ending, so with the crack ready, isCatReady is true
            // from KaiguanTurnOff and the 15 radius applies.
            if(!isReadyToWin && m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOff){
                isReadyToWin = true;
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragOn");
                NotificationCenter.DefaultCenter().RemoveObserver(this, "ShouDianDragEnd");
                // Also removes DaysController's addOBJtoDayScene observer, so no more objects are
                // added to the scene once the ending has started.
                NotificationCenter.DefaultCenter().RemoveObserver(GetComponent<DaysController>(), "addOBJtoDayScene");

                // Sits the cat down in both outcomes; only the sound and the result after 2.5
                // seconds depend on isCatReady.
                m_OCat.GetComponent<OBJCatController>().catsitdown();
                if(isCatReady){
                    SoundManager.instance.effect_CatHappy();
                }else if(!isCatReady && m_kaiguan.GetComponent<OBJkaiguan02Controller>().mStateKaiGuan == OBJkaiguan02Controller.StateKaiGuan.StateOff){
                    SoundManager.instance.effect_manlaugh();
                }
                Sequence sequceForWin = DOTween.Sequence()
                            .AppendInterval(2.5f)
                            .AppendCallback(() =>
                            {
                                if(isCatReady){
                                GameManager.instance.GameClear();
                            }else{                                
                                GameManager.instance.GameLose(8, 1);
                            }
                        });
                sequceForWin.Play();
            }
        }
    }

    /// <summary>
    /// When the flashlight drag ends, the mask is parked at local (0, -330).
    /// </summary>
    void ShouDianDragEnd(Notification note)
    {
        Debug.Log(note.sender.name);
        m_uiShoudiantongMengban.transform.localPosition = new Vector3(0, -330f, 0f);
    }

    /// <summary>
    /// Euclidean distance built from absolute x and y differences: points (0, 0) and (3, 4) give
    /// sqrt(9 + 16) = 5.
    /// </summary>
    double GetDistance(Vector2 startPoint, Vector2 endPoint)
    {
        float width = Math.Abs(endPoint.x - startPoint.x);
        float height = Math.Abs(endPoint.y - startPoint.y);
        return (float)Math.Sqrt(width * width + height * height);
    }

    /// <summary>
    /// Switch on always clears isCatReady; with the crack ready, it brings Dashu to y = -4 and
    /// sends the cat down to y = -30.
    /// </summary>
    void KaiguanTurnOn(Notification note){
        Debug.Log("KaiguanTurnOn");
        isCatReady = false;
        if(isLiefengReady){
            m_ODashu.transform.localPosition = new Vector3(0,-4f,0);
            m_OCat.transform.localPosition = new Vector3(0,-30f,0);
        }else{
            
        }
    }

    /// <summary>
    /// Switch off shows the cat and sets isCatReady only when the crack is ready; otherwise Dashu
    /// is shown at y = -4 and the flag stays false.
    /// </summary>
    void KaiguanTurnOff(Notification note){
        Debug.Log("KaiguanTurnOff");
        if(isLiefengReady){
            m_ODashu.transform.localPosition = new Vector3(0,-30f,0);
            m_OCat.transform.localPosition = new Vector3(0,-4f,0);
            isCatReady = true;
        }else{
            m_ODashu.transform.localPosition = new Vector3(0,-4f,0);
            m_OCat.transform.localPosition = new Vector3(0,-30f,0);
            isCatReady = false;
        }
    }

}
