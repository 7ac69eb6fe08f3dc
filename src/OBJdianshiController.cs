/*
 * Cycles a TV through three on stages and off. hitObjState moves any closed state to TV_Opend01,
 * then 02, then 03 while showing itemsContained; from 03 it plays turnOffTV03, lands in
 * TV_Closed03 and hides the contents. Each turn method plays its tk2d clip and records its state.
 * The left click handler here only logs and does not call hitObjState.
 */
using DG.Tweening;
using UnityEngine;

public class OBJdianshiController : MonoBehaviour
{
    public enum TVState
    {
        TV_Opend01,
        TV_Opend02,
        TV_Opend03,
        TV_Closed,
        TV_Closed01,
        TV_Closed02,
        TV_Closed03
    };

    /// <summary>
    /// The four closed values behave alike in hitObjState and only record which off clip ran last.
    /// </summary>
    public TVState mTVState;
    int layerInt;
    public GameObject itemsContained;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mTVState = TVState.TV_Closed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    /// <summary>
    /// From TV_Closed, four calls give TV_Opend01, TV_Opend02, TV_Opend03 with contents shown after
    /// 0.25 s, then TV_Closed03 with contents hidden; a fifth call starts again at TV_Opend01.
    /// </summary>
    public void hitObjState()
    {
        if (mTVState == TVState.TV_Closed || mTVState == TVState.TV_Closed01 || mTVState == TVState.TV_Closed02 ||
            mTVState == TVState.TV_Closed03)
        {
            turnOnTV01();
        }
        else if (mTVState == TVState.TV_Opend01)
        {
            turnOnTV02();
        }
        else if (mTVState == TVState.TV_Opend02)
        {
            turnOnTV03();

            setItemVisiable();
        }
        else if (mTVState == TVState.TV_Opend03)
        {
            turnOffTV03();
            setItemInVisiable();
        }
    }

    private void setItemVisiable()
    {
        // The check sits inside the delayed callback, so itemsContained may be unassigned or
        // destroyed during the 0.25 second wait without error, since Unity's implicit bool is
        // false for destroyed objects.
        DOTween.Sequence().AppendInterval(0.25f).AppendCallback(() =>
        {
            if (!itemsContained)
            {
                return;
            }

            itemsContained.SetActive(true);
        }).Play();
    }

    private void setItemInVisiable()
    {
        DOTween.Sequence().AppendInterval(0.25f).AppendCallback(() =>
        {
            if (!itemsContained)
            {
                return;
            }

            itemsContained.SetActive(false);
        }).Play();
    }


    public void turnOnTV01()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOnTV01");
        mTVState = TVState.TV_Opend01;
        effect_opengate_play();
    }

    public void turnOnTV02()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOnTV02");
        mTVState = TVState.TV_Opend02;
        effect_opengate_play();
    }

    public void turnOnTV03()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOnTV03");
        mTVState = TVState.TV_Opend03;
        effect_opengate_play();
    }

    /// <summary>
    /// turnOffTV01 and turnOffTV02 are not reached from hitObjState. They set TV_Closed01 and
    /// TV_Closed02, which hitObjState treats like any other closed state.
    /// </summary>
    public void turnOffTV01()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOffTV01");
        mTVState = TVState.TV_Closed01;
        effect_opengate_play();
    }

    public void turnOffTV02()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOffTV02");
        mTVState = TVState.TV_Closed02;
        effect_opengate_play();
    }

    public void turnOffTV03()
    {
        GetComponent<tk2dSpriteAnimator>().Play("turnOffTV03");
        mTVState = TVState.TV_Closed03;
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {
    }
}
