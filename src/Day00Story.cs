/*
 * Plays an intro cutscene: Start starts the background music and builds one DOTween sequence whose
 * callbacks, separated by the inspector wait times, switch the cat, girl and fridge sprite
 * animations, move or reposition them, and show extra objects. The sequence finally loads the menu
 * scene. skip ends it early by killing every tween and loading the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Day00Story : MonoBehaviour
{
    //所有相关角色物体
    public GameObject mActorCat;
    public GameObject mActorGirl;
    public GameObject mActorBingXiang;
    public GameObject mMaoLiang;
    public GameObject mWhereMyCat;

    //等待时间配置
    public float waitingtime01 = 3f;
    public float waitingtime02 = 1f;
    public float waitingtime03 = 2f;
    public float waitingtime04 = 2f;
    public float waitingtime05 = 4f;
    public float waitingtime06 = 3f;
    public float waitingtime07 = 3f;
    public float waitingtime08 = 3f;
    public float waitingtime09 = 3f;

    void Start()
    {
        SoundManager.instance.bmgSourcePlay();
        startGame();
    }
    //开始游戏
    public void startGame()
    {
        DOTween.Sequence().AppendInterval(0f).AppendCallback(() => {
            catSleep();
        }).AppendInterval(waitingtime01)
        .AppendCallback(()=> {
            catJumpDown();
        }).AppendInterval(waitingtime02)
        .AppendCallback(() => {
            // The wait is waitingtime03 plus waitingtime04 because catRun runs its own two moves
            // of those lengths, so the girl only enters after the cat has finished.
            catRun();
        }).AppendInterval(waitingtime03+waitingtime04)
        .AppendCallback(()=> {
            girlStep();
        }).AppendInterval(waitingtime05)
        .AppendCallback(()=> {
            girlFind03();
        }).AppendInterval(waitingtime06)
        .AppendCallback(()=> {
            girlFind01();
        }).AppendInterval(waitingtime07)
        .AppendCallback(()=> {
            girlFind02();
        }).AppendInterval(waitingtime08)
         .AppendCallback(() => {
             girlFind04();
         }).AppendInterval(waitingtime09)
         .AppendCallback(() => {
             SceneManager.LoadScene("01_MenuScene");
         }).Play();
    }
    //skip演出事件
    public void skip()
    {
        SoundManager.instance.effect_btnSource();
        // Without this the pending sequence would keep firing after the scene change and call
        // LoadScene again. It also kills tweens owned by any other script.
        DOTween.KillAll();
        SceneManager.LoadScene("01_MenuScene");
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void catSleep()
    {
        mActorCat.GetComponent<tk2dSpriteAnimator>().Play("catsleep");
    }
    void catJumpDown()
    {
        mActorCat.GetComponent<tk2dSpriteAnimator>().Play("catJump");

        // After a 1 second delay, which matches the length of the drop, the cat rocks forever
        // between -10 and 10 degrees.
        mActorCat.transform.DORotate(new Vector3(0f, 0f, 10f), 0.5f).ChangeStartValue(new Vector3(0f, 0f, -10f)).SetLoops(-1, LoopType.Yoyo).SetDelay(1).SetEase(Ease.InOutQuad);
        mActorCat.transform.DOMove(mActorCat.transform.position + new Vector3(-1f, -3f, 0f), 1f).SetEase(Ease.InOutSine);
    }
    void catRun()
    {
        DOTween.Sequence().AppendCallback(() => {
            mActorCat.GetComponent<tk2dSpriteAnimator>().Play("catRun");
            // The target is taken from the position when this callback runs, so the cat moves 10
            // units right of wherever the jump left it.
            mActorCat.transform.DOMove(mActorCat.transform.position + new Vector3(10f, 0f, 0f), waitingtime03).SetEase(Ease.InOutSine);
        }).AppendInterval(waitingtime03)
        .AppendCallback(() => {           
            // Setting scale x to -1 in about one frame mirrors the cat before it runs back 15 left
            // and 3 down from its current spot.
            mActorCat.transform.DOScaleX(-1f, 0.016f);
            mActorCat.transform.DOMove(mActorCat.transform.position + new Vector3(-15f, -3f, 0f), waitingtime04).SetEase(Ease.InOutSine);
        }).Play();
    }
    void girlStep()
    {
        mActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
        mActorGirl.transform.DOMove(mActorGirl.transform.position + new Vector3(-10f, 0f, 0f), waitingtime05).SetEase(Ease.InOutSine);
    }
    void girlFind01()
    {
        mActorGirl.transform.position = new Vector3(-2.237729f, 1.311486f, 0f);
        mActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
    }
    void girlFind02()
    {
        mActorGirl.transform.position = new Vector3(1.638718f, 0.6983397f, 0f);
        mActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlKaibingxiang");
        mActorBingXiang.GetComponent<tk2dSpriteAnimator>().Play("opengate");
    }
    void girlFind03()
    {
        mMaoLiang.SetActive(true);
        // This stops girlStep's walk, which lasts waitingtime05, so it cannot pull her away from
        // the fixed position set next.
        mActorGirl.transform.DOKill();
        mActorGirl.transform.position = new Vector3(-1.984739f, -1.789651f, 0f);
        mActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlPazhezhao");
    }
    void girlFind04()
    {
        mWhereMyCat.SetActive(true);
        mActorGirl.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        mActorGirl.transform.position = new Vector3(-0.2021523f, -1.700136f, 0f);
        mActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlMeizhaodao");
    }
}
