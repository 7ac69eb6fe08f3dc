/*
 * Toggles an open/closed container on click. A left click that raycasts onto this same-named
 * object flips mBingXiangState and plays the "opengate" or "closegate" tk2d clip with the
 * effect_opengate sound. It also shows or hides itemsContained after 0.1 seconds and posts
 * onBingxiangClicked. hitObjState is public, so other scripts can toggle it without a click, and
 * then no notification is sent. Start resets the state to closed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OBJbingxiangController : MonoBehaviour
{
    public enum BingXiangState
    {
        bingxiang_Opend,
        bingxiang_Closed
    };

    public BingXiangState mBingXiangState;
    int layerInt;

    public AudioSource effect_opengate;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mBingXiangState = BingXiangState.bingxiang_Closed;
    }

    /// <summary>
    /// Optional: when null, both visibility helpers return early and only the animation and sound
    /// change.
    /// </summary>
    public GameObject itemsContained;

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
                // The toggle runs before the post, so listeners see the new mBingXiangState.
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(0, 255f, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);

                // Sends this object's own RectTransform rather than the hit collider's.
                NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<RectTransform>(),
                    "onBingxiangClicked");
            }
        }
    }

    public void hitObjState()
    {
        if (mBingXiangState == BingXiangState.bingxiang_Closed)
        {
            playOpenGate();

            setItemVisiable();
        }
        else if (mBingXiangState == BingXiangState.bingxiang_Opend)
        {
            playCloseGate();
            setItemUnVisiable();
        }
    }

    private void setItemVisiable()
    {
        if (itemsContained == null)
        {
            return;
        }

        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
        {
            itemsContained.SetActive(true);
        }).Play();
    }

    private void setItemUnVisiable()
    {
        if (itemsContained == null)
        {
            return;
        }

        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
        {
            itemsContained.SetActive(false);
        }).Play();
    }

    private void playOpenGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("opengate");
        mBingXiangState = BingXiangState.bingxiang_Opend;
        effect_opengate_play();
    }

    private void playCloseGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("closegate");
        mBingXiangState = BingXiangState.bingxiang_Closed;
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
