/*
 * Plays one of three smoke-reveal outcomes and ends the round with its result. Each public method
 * runs the same DOTween timeline. The smoke object is shown, and its tk2d clip starts after 0.01
 * s. 0.31 s later the smoke hides and one chosen object appears. About 1.5 s after that, the game
 * manager is told the outcome. In this file the cat path is the only one that clears the level;
 * the other two report a loss with their own pair of codes.
 */
using UnityEngine;
using DG.Tweening;
public class ChangeAnimaController : MonoBehaviour {
    
    
    public GameObject m_Ocat;
    public GameObject m_Oshizi;
    public GameObject m_Odog;
    public GameObject m_smoke;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void playCat(){
        // Smoke is shown immediately; the clip itself starts in the first callback 0.01 s later.
        m_smoke.gameObject.SetActive(true);
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            m_smoke.GetComponent<tk2dSpriteAnimator>().Play("shiziSmoke");
                        })
                        .AppendInterval(0.31f).AppendCallback(()=>{
                            m_smoke.gameObject.SetActive(false);
                            m_Ocat.gameObject.SetActive(true);
                        })
                        .AppendInterval(0.5f).AppendCallback(()=>{
                            // Total time to GameClear is 0.01 + 0.31 + 0.5 + 1 = 1.82 s; the cat
                            // sits and the happy sound plays at 0.82 s.
                            m_Ocat.GetComponent<OBJCatController>().catsitdown();
                            SoundManager.instance.effect_CatHappy();
                        })
                        .AppendInterval(1f).AppendCallback(()=>{
                            GameManager.instance.GameClear();
                        }).Play();
    }
    public void playShizi(){
        m_smoke.gameObject.SetActive(true);
         DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            m_smoke.GetComponent<tk2dSpriteAnimator>().Play("shiziSmoke");
                        })
                        .AppendInterval(0.31f).AppendCallback(()=>{
                            m_smoke.gameObject.SetActive(false);
                            // The empty 0.5 s step above keeps this path's timing equal to
                            // playCat, so the loss also fires at 1.82 s.
                            m_Oshizi.gameObject.SetActive(true);
                        })
                        .AppendInterval(0.5f).AppendCallback(()=>{
                            
                        })
                        .AppendInterval(1f).AppendCallback(()=>{
                            Debug.Log("gamelose 20-3");
                            // The two numbers match the logged "20-3" text; playDog reports 20 and
                            // 4 the same way.
                            GameManager.instance.GameLose(20,3);
                        }).Play();
    }
    public void playDog(){
        m_smoke.gameObject.SetActive(true);
        DOTween.Sequence()
                        .AppendInterval(0.01f).AppendCallback(()=>{
                            m_smoke.GetComponent<tk2dSpriteAnimator>().Play("shiziSmoke");
                        })
                        .AppendInterval(0.31f).AppendCallback(()=>{
                            m_smoke.gameObject.SetActive(false);
                            m_Odog.gameObject.SetActive(true);
                            // Unlike the other outcomes, the dog's effect fires the moment it
                            // appears, 0.32 s in, not after the extra half second.
                            m_Odog.GetComponent<OBJDogController>().effect_DogJiao();
                        })
                        .AppendInterval(0.5f).AppendCallback(()=>{
                            
                        })
                        .AppendInterval(1f).AppendCallback(()=>{
                            Debug.Log("gamelose 20-4");
                            GameManager.instance.GameLose(20,4);
                        }).Play();
    }
}
