/*
 * Drifts a UI element diagonally down and left by 2 units each frame, wrapping it from x -750 to
 * 750 and from y -900 to 900, while spinning it. Movement is per frame, so speed follows frame
 * rate. The stop flag is copied once in Awake from the CawFactoryController three parents up, so
 * later changes to that flag are not seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class aCawController : MonoBehaviour {
    public RectTransform mRectTransform;
    public Vector3 mVec3;
    public float rand;
    public bool  stopMoveingFlag;
    void Awake()
    {
        stopMoveingFlag = this.transform.parent.parent.parent.GetComponent<CawFactoryController>().stopFlag;
    }
    // Use this for initialization
    void Start () {
        mRectTransform = GetComponent<RectTransform>();
        mVec3 = GetComponent<Transform>().position;
        // The int overload of Random.Range excludes the maximum, so rand is from -10 to 9. The
        // spin is therefore -100 to 90 degrees per second.
        rand = Random.Range(-10,10);


	}
	
	// Update is called once per frame
	void Update () {
        if (stopMoveingFlag == false)
        {
            GetComponent<RectTransform>().localPosition += new Vector3(-2, -2, 0);
            if (GetComponent<RectTransform>().localPosition.x <= -750)
            {
                GetComponent<RectTransform>().localPosition = new Vector3(750, GetComponent<RectTransform>().localPosition.y, 0);
            }
            if (GetComponent<RectTransform>().localPosition.y <= -900)
            {
                GetComponent<RectTransform>().localPosition = new Vector3(GetComponent<RectTransform>().localPosition.x, 900, 0);
            }
            transform.Rotate(0f, 0f, rand * 10 * Time.deltaTime);
        }
    }
}
