/*
 * Drives a level where the cat is hidden at Start and appears 5 s later. The left layout button is
 * enabled only while the camera reports the right scene. Drags of named items onto named targets
 * trigger scripted outcomes, and clicking the cat ends in GameClear. OBJCatController's
 * mGameActorsState is shared between the handlers: the drag branch for the cat sets it, and
 * CatClicked reads it to refuse clicks. Each observer name matches a private handler method here.
 */
using UnityEngine;
using DG.Tweening;

public class Day02Controller : MonoBehaviour {

    public GameObject m_OActorGirl;
    public GameObject m_ODashu;
    public GameObject m_OCat;
    // Use this for initialization
    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
        NotificationCenter.DefaultCenter().AddObserver(this, "onDragEventHandle");
        NotificationCenter.DefaultCenter().AddObserver(this, "SceneChange");

        //游戏布局左移动按钮禁止操作
        GetComponent<DaysController>().setLeftBtnDisable();

        //5秒钟猫出现
        m_OCat.SetActive(false);

        // The cat must start inactive (the line above), otherwise this 5 s delay would not hide
        // it.
        DOTween.Sequence()
            .AppendInterval (5f)
            .AppendCallback (()=>{
                m_OCat.SetActive (true);
            })
            .Play ()
            ;
    }

    // Update is called once per frame
    void Update() {

    }

    private void SceneChange(Notification note) {
        Debug.Log("SceneChange");
        // The sender is expected to carry a gameCameraController. Scene states other than right
        // and middle leave the button as it is.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene) {
            Debug.Log("rightScene");

            //游戏布局左移动按钮允许操作
            GetComponent<DaysController>().setLeftBtnEnable();
        } else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene) {
            Debug.Log("middleScene");

            //游戏布局左移动按钮禁止操作
            GetComponent<DaysController>().setLeftBtnDisable();
        }
    }

    private void onDragEventHandle(Notification note) {
        if (!GetComponent<DaysController>().initedFlag) {
            return;
        }

        // selfOBJ is the dragged item and otherOBJ is the object it reached, both read from the
        // sender's OBJColliderEventHandle.
        var selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
        var otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

        Debug.Log(" the image is :" + selfOBJ.name);
        Debug.Log(" the obj is :" + otherOBJ.name);

        // The lock is taken before branching. Items match on the part of their name before the
        // first underscore: "Imageitem06Jiandao_1" gives "Imageitem06Jiandao". otherOBJ must match
        // its name exactly.
        GetComponent<DaysController>().GameLock();

        //当拖拽剪刀接近绷带时
        if (selfOBJ.name.Split('_')[0] == "Imageitem06Jiandao"
            && otherOBJ.name == "OBJdashu") {

            //绷带小人转身演示
            m_ODashu.GetComponent<OBJdashuController>().playShow();

            //剪刀销毁
            Object.Destroy(selfOBJ, 0.05f);

            //小人转身后出现游戏失败提示
            DOTween.Sequence()
                .AppendInterval(2.5f)
                .AppendCallback(() => {
                    // Fires 2.5 s after playShow starts, which leaves time for that animation to
                    // play out.
                    GameManager.instance.GameLose(2, 1);
                })
                .Play()
                ;
            
        }//当拖拽逗猫棒接近猫咪时
        else if (selfOBJ.name.Split('_')[0] == "Imageitem07doumaobang"
            && otherOBJ.name == "OBJCat") {

            //销毁逗猫棒
            Object.Destroy(selfOBJ, 0.05f);

            // Timeline from the drag: at 0.01 s the girl starts a 3 s walk. At 3.01 s she switches
            // animation and the cat's 0.5 s move is scheduled, starting after its own 0.5 s delay.
            // At 3.51 s catJumpDownGuizi runs. The cat's move finishes near 4.01 s.
            DOTween.Sequence()
                .AppendInterval(0.01f)
                .AppendCallback(() => {
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");

                    m_OActorGirl.transform.DOLocalMove(new Vector3(0f, -1.8f, 0f), 3f);
                    
                })
                .AppendInterval(3f)
                .AppendCallback(() => {
                    m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDouMaoBang");

                    m_OActorGirl.transform.DOLocalMove(new Vector3(0.15f, -1.8f, 0f), 0.25f);
                    //小孩面向猫猫
                    m_OActorGirl.transform.localScale = new Vector3(1, 1, 1);

                    // This tween runs on its own clock, outside the sequence, so it overlaps the
                    // next interval and the jump callback.
                    m_OCat.transform.DOLocalMove(new Vector3(2.4f, -2.4f, 0f), 0.5f)
                        .SetDelay(0.5f)
                        .OnComplete(()=>{
                            // In this branch the game is unlocked when the cat's move ends.
                            GetComponent<DaysController>().GameUnLock();
                        });
                })
                .AppendInterval(0.5f)
                .AppendCallback(() => {
                    m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
                    // Sets the state read by CatClicked, whose guard refuses only
                    // ActorsZhayanjing.
                    m_OCat.GetComponent<OBJCatController>().mGameActorsState = OBJCatController.GameActorsState.ActorReadyToWin;

                })
                .Play()
                ;

        }//正常情况下点击事件的触发
        else {
            // Any other pairing falls back to an ordinary click on the dragged item, 0.05 s later.
            DOTween.Sequence()
                .AppendInterval(0.05f)
                .AppendCallback(() => {
                    NotificationCenter.DefaultCenter().PostNotification(selfOBJ.gameObject.GetComponent<RectTransform>(), "onClicked");
                })
                .Play()
                ;
        }


    }

    //点击猫猫的回调函数
    private void CatClicked(Notification note) {
        //避免猫在踩压警铃的时候遇到点击游戏胜利
        if (m_OCat.GetComponent<OBJCatController>().mGameActorsState == OBJCatController.GameActorsState.ActorsZhayanjing) {
            return;
        }

        // The same animation guard as the drag path, so a click made while the walk is still
        // playing does nothing.
        if (m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDuanZheMaoLiang") || m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDun")) {
            return;
        }


        DOTween.Sequence()
            .AppendInterval(0.01f)
            .AppendCallback(() => {
                m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");

                // Flipping x to -1 faces the girl the other way than the +1 set in the drag
                // branch. GameClear follows 1.01 s after the click.
                m_OActorGirl.transform.DOLocalMove(new Vector3(2f, -2.4f, 0f), 0.25f);

                //小孩面向猫猫
                m_OActorGirl.transform.localScale = new Vector3(-1, 1, 1);

            })
            .AppendInterval(1f)
            .AppendCallback(() => {
                GameManager.instance.GameClear();

            })
            .Play()
            ;
    }
}
