/*
 * Holds an open or closed state for a clickable object, along with the steps that open it.
 * playOpen starts the tk2d "open" animation and marks the object opened, and setItemVisiable
 * activates itemsContained after 0.01 s. On a hit, Update only draws the debug line and logs the
 * name.
 */
using UnityEngine;
using DG.Tweening;

public class OBJliefengController : MonoBehaviour {
    private int layerInt;
    public enum LiefengState
    {
        liefeng_Opend,
        liefeng_Closed,
    }
    public LiefengState mliefengState;
    public GameObject itemsContained;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mliefengState = LiefengState.liefeng_Closed;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    private void hitObjState()
    {
        // Only closed-to-open is a transition. Calling this again on an opened object does
        // nothing.
        if (mliefengState == LiefengState.liefeng_Closed)
        {
            playOpen();
            setItemVisiable();

        }
        else if(mliefengState == LiefengState.liefeng_Opend)
        {

        }
    }

    /// <summary>
    /// This is public, so other code can reveal the items without the animation. The 0.01 s
    /// interval moves the activation to a later tween update instead of doing it in this call.
    /// </summary>
    public void setItemVisiable()
    {

        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.01f);
        mySeqtest.AppendCallback(() =>
        {
            itemsContained.SetActive(true);
        });
        mySeqtest.Play();
    }

    private void playOpen()
    {
        GetComponent<tk2dSpriteAnimator>().Play("open");
        mliefengState = LiefengState.liefeng_Opend;
        effect_opengate_play();
    }

    private void playClose()
    {
        GetComponent<tk2dSpriteAnimator>().Play("close");
        mliefengState = LiefengState.liefeng_Closed;
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {
    }
}
