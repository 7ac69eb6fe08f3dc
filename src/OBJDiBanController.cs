/*
 * Makes child stars twinkle one at a time: starTurn triggers a random child's OBJStarController
 * every half second (0.1 s wait, trigger, 0.4 s wait, then it calls itself again).
 */
using UnityEngine;
using DG.Tweening;

public class OBJDiBanController : MonoBehaviour {
    int count;
    Sequence mSequence;
	// Use this for initialization
	void Start () {
        count = this.transform.childCount;
	}
    public void starTurn()
    {
        // The loop ends the first time it runs while this object is inactive.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        mSequence = DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() => {
            this.transform.GetChild(Random.Range(0,count)).GetComponent<OBJStarController>().starShanshuo();
        }).AppendInterval(0.4f).AppendCallback(() => {
            starTurn();
        }).Play();
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnDestroy () {
        mSequence.Kill();
    }
}
