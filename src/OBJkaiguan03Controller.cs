/*
 * Drives an on/off object through clicks. Each left click that hits it posts kaiguan03Clicked, and
 * once isReadySwitch is set and the state is StateOn, the click also turns it off and posts
 * KaiguanTurnOff. turnOff and turnOn play a tk2d animation and the SoundManager click sound, then
 * after 0.2 s show or hide m_uiShoudiantongMengban.
 */
using UnityEngine;
using DG.Tweening;

public class OBJkaiguan03Controller : MonoBehaviour {
    private int layerInt;
    public enum StateKaiGuan
    {
        StateOn,
        StateOff,
    }
    public StateKaiGuan mStateKaiGuan;

    public GameObject m_uiShoudiantongMengban;
    /// <summary>
    /// Starts false, so until something else sets it, clicks only post kaiguan03Clicked.
    /// </summary>
    public bool isReadySwitch = false;
    
	// Use this for initialization
	void Start () {
        layerInt = LayerMask.GetMask("gameActorLayer");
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
                // hitObjState runs before the post, so KaiguanTurnOff, when it is sent, goes out
                // before kaiguan03Clicked.
                hitObjState();
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJdashuController>(), "kaiguan03Clicked");
            }
        }
	}

    private void hitObjState()
    {
        if (!isReadySwitch)
        {
            return;
        }
        // Only the on-to-off change is handled here. A click while the state is StateOff changes
        // nothing, and turnOn is not reached from a click.
        if (mStateKaiGuan == StateKaiGuan.StateOn)
        {
            turnOff();
            mStateKaiGuan = StateKaiGuan.StateOff;

            NotificationCenter.DefaultCenter().PostNotification(GetComponent<OBJkaiguan03Controller>(), "KaiguanTurnOff");
        }
    }

    public void turnOff()
    {
        GetComponent<tk2dSpriteAnimator>().Play("trunOff");
        SoundManager.instance.effect_youxijiClicked();
        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.2f);
        mySeqtest.AppendCallback(() =>
        {
            m_uiShoudiantongMengban.SetActive(true);
        });
        mySeqtest.Play();
    }

    public void turnOn()
    {
        GetComponent<tk2dSpriteAnimator>().Play("trunOn");
        SoundManager.instance.effect_youxijiClicked();

        Sequence mySeqtest = DOTween.Sequence();

        mySeqtest.AppendInterval(0.2f);
        mySeqtest.AppendCallback(() =>
        {
            m_uiShoudiantongMengban.SetActive(false);

        });
        mySeqtest.Play();
    }
}
