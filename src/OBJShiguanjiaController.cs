/*
 * Plays test-tube animations and reports their results to the game manager. Each method first
 * calls GameLock on the Day26 object's DaysController and then starts a DOTween timeline.
 * playMoGuQiePian unlocks again after 0.81 s and sets MoguqiepianReady. The three cell variants
 * run straight to a GameLose or GameClear call without unlocking.
 */
using UnityEngine;
using DG.Tweening;
public class OBJShiguanjiaController : MonoBehaviour {
    public GameObject Day26;
    public bool MoguqiepianReady;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void playMoGuQiePian()
    {
        Day26.GetComponent<DaysController>().GameLock();
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            GetComponent<tk2dSpriteAnimator>().Play("shiguan");
                        })
                        .AppendInterval(0.8f).AppendCallback(()=>{
                            Day26.GetComponent<DaysController>().GameUnLock();
                            // Set only once the 0.8 s wait has passed and input is unlocked again,
                            // so code reading it sees true only after that point.
                            MoguqiepianReady = true;
                        }).Play();
    }
    public void playcell01Dashu()
    {
        Day26.GetComponent<DaysController>().GameLock();
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            GetComponent<AudioSource>().Play();
                            GetComponent<tk2dSpriteAnimator>().Play("shiguancell01");
                        })
                        .AppendInterval(1.8f).AppendCallback(()=>{
                            Debug.Log("gamelose 26-2");
                            // The loss fires 0.01 + 1.8 = 1.81 s after the call, and the lock
                            // taken above stays in place until then.
                            GameManager.instance.GameLose(26,2);
                        }).Play();
    }

    public void playcell02QiE()
    {
        Day26.GetComponent<DaysController>().GameLock();
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            GetComponent<AudioSource>().Play();
                            GetComponent<tk2dSpriteAnimator>().Play("shiguancell02");
                        })
                        .AppendInterval(1.8f).AppendCallback(()=>{
                            Debug.Log("gamelose 26-3");
                            // Same timing as playcell01Dashu, reported with 3 instead of 2 as the
                            // second number.
                            GameManager.instance.GameLose(26,3);
                        }).Play();
    }

    public void playcell03Cat()
    {
        Day26.GetComponent<DaysController>().GameLock();
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            // Cat path: smoke sound and clip at 0.01 s, happy sound at 0.61 s,
                            // GameClear at 1.81 s, the same total time as the loss paths.
                            SoundManager.instance.effect_catsmoke();
                            GetComponent<tk2dSpriteAnimator>().Play("shiguancell03");
                        })
                        .AppendInterval(0.6f).AppendCallback(()=>{
                            SoundManager.instance.effect_CatHappy();
                        })
                        .AppendInterval(1.2f).AppendCallback(()=>{
                            GameManager.instance.GameClear();
                        }).Play();
    }

}
