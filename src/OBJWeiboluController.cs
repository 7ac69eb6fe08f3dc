/*
 * Toggles this object open and closed on each left click that hits it, but only while
 * isEnableTouch is true. Each toggle plays a tk2d animation and a sound, shows or hides
 * itemsContained after a short DOTween delay, and posts onWeiboluOpen or onWeiboluClose through
 * NotificationCenter. playOpenGate and playCloseGate are public and post nothing, so other callers
 * can change the state without sending a notification.
 */
using UnityEngine;
using DG.Tweening;

public class OBJWeiboluController : MonoBehaviour
{
    private int layerInt;
    public enum WeiboluState
    {
        /// <summary>
        /// This value is never assigned here. hitObjState handles only the other two values, so
        /// clicks are ignored while the state holds it.
        /// </summary>
        weibolu_Disable,
        weibolu_Opend,
        weibolu_Closed,
    }
    public WeiboluState mWeiboluState;
    public GameObject itemsContained;
    /// <summary>
    /// When false, Update returns before reading input, so clicks do nothing, while the public play
    /// methods still work.
    /// </summary>
    public bool isEnableTouch = true;
    public AudioSource effect_opengate;
    public AudioSource effect_finished;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mWeiboluState = WeiboluState.weibolu_Closed;
    }

    // Update is called once per frame
    void Update()
    {
        if(!isEnableTouch)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(0, 255, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    private void setItemVisiable()
    {
        if(itemsContained == null)
        {
            return;
        }
        // Items appear 0.1 s after the call rather than in the same frame. A null itemsContained
        // skips the sequence entirely.
        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.1f);
        mySeqtest.AppendCallback(() =>
        {
            itemsContained.SetActive(true);
        });
        mySeqtest.Play();
    }

    private void setItemUnVisiable()
    {
        if (itemsContained == null)
        {
            return;
        }
        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.1f);
        mySeqtest.AppendCallback(() =>
        {

            itemsContained.SetActive(false);
        });
        mySeqtest.Play();
    }

    private void hitObjState()
    {
        if (mWeiboluState == WeiboluState.weibolu_Closed)
        {
            playOpenGate();
            // This is posted after playOpenGate, so listeners already see mWeiboluState as
            // weibolu_Opend.
            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<OBJWeiboluController>(), "onWeiboluOpen");
        }
        else if (mWeiboluState == WeiboluState.weibolu_Opend)
        {
            playCloseGate();
            NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<OBJWeiboluController>(), "onWeiboluClose");
        }
    }

    public void playOpenGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("opengate");
        mWeiboluState = WeiboluState.weibolu_Opend;
        setItemVisiable();
        effect_opengate_play();
    }

    public void playCloseGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("closegate");
        mWeiboluState = WeiboluState.weibolu_Closed;
        setItemUnVisiable();
        effect_opengate_play();
    }

    public void effect_opengate_play()
    {
       
        effect_opengate.Play();
    }

    /// <summary>
    /// Plays effect_finished, a clip separate from the open and close sound.
    /// </summary>
    public void playFinished()
    {
        effect_finished.Play();
    }
}
