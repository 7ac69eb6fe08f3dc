using DG.Tweening;
using UnityEngine;


public class BtnQuestionAnimaController : MonoBehaviour
{
    public float delayTime;

    // Use this for initialization
    void Start()
    {

        // Waits delayTime, then pulses the scale between the original and 1.2 forever, so several
        // buttons can start out of step.
        DOTween.Sequence().AppendInterval(delayTime).AppendCallback(()=> {

            gameObject.transform.DOScale(new Vector3(1.2f,1.2f,1f),0.5f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutElastic);
        }).Play();
     
    }

    // Update is called once per frame
    void Update()
    {

    }
}
