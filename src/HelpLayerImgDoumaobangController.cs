/*
 * Plays a scripted help demo with a hand image, imgBingXiang and this object, timed by one DOTween
 * sequence. playHelp stops any running demo and restores the start layout, then shows the object
 * and moves the hand onto tempBingxiangPos. It presses there to call OpenBingxiang, moves the
 * object to catPos and back, and sends it to lajitongPos. After about 8.2 seconds it resets and
 * hides the object.
 */
using UnityEngine;
using DG.Tweening;
public class HelpLayerImgDoumaobangController : MonoBehaviour
{
 
    public GameObject tempPos;
    public GameObject handPos1;
    public GameObject handPos2;
    public GameObject tempBingxiangPos;
    public GameObject catPos;
    public GameObject lajitongPos;
    public GameObject imgHand;
    public GameObject imgBingXiang;

    Sequence mSeq;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
    }


    /// <summary>
    /// The relative moves in playHelp rely on this layout: the object at tempPos and the hand at
    /// handPos2 with scale 1.
    /// </summary>
    void resetState()
    {
        transform.position = tempPos.transform.position;

        imgHand.transform.DOScale(new Vector3(1, 1, 1), 0.01f);

        imgHand.transform.position = handPos2.transform.position;

        imgBingXiang.GetComponent<objBingXiangImgController>().CloseBingxiang();
        gameObject.SetActive(false);

    }

    public void stopPlay() {
        mSeq.Pause();
        mSeq.Kill();
        resetState();
    }

    public void playHelp() {
        stopPlay();
        mSeq = DOTween.Sequence();
        mSeq.SetAutoKill();
        mSeq.AppendInterval(0.1f).AppendCallback(() => {
            gameObject.SetActive(true);
        }).AppendInterval(0.1f).AppendCallback(() => {

            // Relative move by (tempBingxiangPos − handPos2): starting from handPos2 the hand ends
            // on tempBingxiangPos at 1.55 s, exactly when the press-scale below begins.
            imgHand.transform.DOMove(tempBingxiangPos.transform.position - handPos2.transform.position, 1).SetRelative().SetDelay(0.55f);
       
            imgHand.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.15f).SetDelay(1.55f).OnComplete(() => {
                //打开冰箱 预先放好东西
                imgBingXiang.GetComponent<objBingXiangImgController>().OpenBingxiang();
            });
        }).AppendInterval(3).AppendCallback(() => {

            imgHand.transform.DOScale(new Vector3(1, 1, 1), 0.15f);

            imgHand.transform.position = handPos1.transform.position;
            transform.DOMove(catPos.transform.position - tempPos.transform.position, 1).SetRelative().SetDelay(0.55f);

        }).AppendInterval(2).AppendCallback(() => {

            transform.position = tempPos.transform.position;
        }).AppendInterval(1).AppendCallback(() => {

            transform.DOMove(lajitongPos.transform.position - tempPos.transform.position, 1).SetRelative();
        }).AppendInterval(2).AppendCallback(() => {

            resetState();
        }).Play();
    }

}
