/*
 * Runs a three-reel slot machine. A "shakeYaogan" notification rerolls three countdowns and
 * enables all reels. Each frame, every enabled reel whose countdown is still non-negative advances
 * its three LineItemController children by one state, so the reels stop one after another. When
 * the third reel's countdown passes zero, checkResult compares the middle symbols. On three
 * matches, it blinks them, plays win sounds and posts "ThreeSameHandle".
 */
using UnityEngine;
using DG.Tweening;
public class OBJyouxijiController : MonoBehaviour
{
    public GameObject OBJanniu;
    public GameObject OBJyaogan;
    public GameObject OBJLine01;
    public GameObject OBJLine02;
    public GameObject OBJLine03;
    public int randtime01;
    public int randtime02;
    public int randtime03;
    public bool controllFlag01;
    public bool controllFlag02;
    public bool controllFlag03;
    public bool disableFlag;
    // Use this for initialization
    void Start()
    {
        // The registered names match the private handler methods below, each of which takes a
        // Notification argument.
        NotificationCenter.DefaultCenter().AddObserver(this, "LineItemClicked01");
        NotificationCenter.DefaultCenter().AddObserver(this, "LineItemClicked02");
        NotificationCenter.DefaultCenter().AddObserver(this, "LineItemClicked03");
        NotificationCenter.DefaultCenter().AddObserver(this, "shakeYaogan");

        resetRandomNum();
        Debug.Log("01 is: " + randtime01 + " 02 is: " + randtime02 + " 03 is: " + randtime03);
    }
    private void resetRandomNum()
    {
        // Random.Range with ints excludes 80, so the ranges are 60–79, 100–119 and 140–159. They
        // never overlap, so reel 1 stops before reel 2, and reel 2 before reel 3.
        randtime01 = Random.Range(60, 80);
        randtime02 = Random.Range(60, 80)+40;
        randtime03 = Random.Range(60, 80)+80;
    }
    // Update is called once per frame
    void Update()
    {
        // While the button object's shoudongFlag is set, automatic stepping pauses without using
        // up any countdown.
        if (OBJanniu.GetComponent<OBJanniuController>().shoudongFlag)
        {
            return;
        }
        // A countdown of n gives n + 1 steps. With randtime01 = 65, the reel advances while the
        // value goes from 65 down to 0. The stop sound plays when it is decremented to 0, and one
        // last step runs at 0 before it reaches -1 and the condition fails.
        if (randtime01 >= 0 && controllFlag01)
        {
            LineItemClicked01(null);
            randtime01--;
            if(randtime01==0){
                SoundManager.instance.effect_youxijiClicked();
            }
        }

        if (randtime02 >= 0 && controllFlag02)
        {
            LineItemClicked02(null);
            randtime02--;
            if(randtime02==0){
                SoundManager.instance.effect_youxijiClicked();
            }
        }

        if (randtime03 >= 0 && controllFlag03)
        {
            LineItemClicked03(null);
            randtime03--;
            if (randtime03 == 0)
            {
                SoundManager.instance.effect_youxijiClicked();
            }
            // Only reel 3 triggers the check, on the frame its countdown drops to -1; by the
            // ranges above, reels 1 and 2 have already stopped by then.
            if(randtime03==-1){
                checkResult();
            }
        }
    }
    private void LineItemClicked01(Notification note)
    {
        OBJLine01.transform.GetChild(0).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine01.transform.GetChild(1).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine01.transform.GetChild(2).gameObject.GetComponent<LineItemController>().changetoNextState();
    }
    private void LineItemClicked02(Notification note)
    {
        OBJLine02.transform.GetChild(0).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine02.transform.GetChild(1).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine02.transform.GetChild(2).gameObject.GetComponent<LineItemController>().changetoNextState();
    }
    private void LineItemClicked03(Notification note)
    {
        OBJLine03.transform.GetChild(0).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine03.transform.GetChild(1).gameObject.GetComponent<LineItemController>().changetoNextState();
        OBJLine03.transform.GetChild(2).gameObject.GetComponent<LineItemController>().changetoNextState();
    }

    private void shakeYaogan(Notification note)
    {
        resetRandomNum();
        controllFlag01 = true;
        controllFlag02 = true;
        controllFlag03 = true;
    }
    /// <summary>
    /// 判断结果
    /// </summary>
    public void checkResult(){
        Debug.Log("checkResult");

        // Child index 1 is each reel's middle symbol; only these three are compared.
        LineItemController obj00 = OBJLine01.transform.GetChild(1).gameObject.GetComponent<LineItemController>();
        LineItemController obj01 = OBJLine02.transform.GetChild(1).gameObject.GetComponent<LineItemController>();
        LineItemController obj02 = OBJLine03.transform.GetChild(1).gameObject.GetComponent<LineItemController>();
       
        if((obj00.m_itemContent == obj01.m_itemContent)&&(obj01.m_itemContent == obj02.m_itemContent)){
            Debug.Log("three the same!");
            blink(obj00);
            blink(obj01);
            blink(obj02);
            SoundManager.instance.effectYouxiji_MeiZhongJiang();
            DOTween.Sequence()
                .AppendInterval(0.8f).AppendCallback(()=>{
                    SoundManager.instance.effectYouxiji_ZhongJiang();
                }).Play();
            NotificationCenter.DefaultCenter().PostNotification(obj00 ,"ThreeSameHandle");
        }
    }
    /// <summary>
    /// 闪烁效果
    /// </summary>
    /// <param name="c_item"></param>
    public void blink(LineItemController c_item)
    {
        // Tweens the sprite's color toward white at 0.1 alpha over 0.15 s and yoyos back and
        // forth; a loop count of -1 means it repeats without end.
        DOTween.To(()=>c_item.GetComponent<tk2dSprite>().color,x=>c_item.GetComponent<tk2dSprite>().color = x, new Color(1f,1f,1f,0.1f), 0.15f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    
    }
}
