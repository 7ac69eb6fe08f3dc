/*
 * Acts as an on and off switch. Each click flips mStateKaiGuan, plays the trunOn or trunOff clip
 * with a click sound and posts KaiguanTurnOn or KaiguanTurnOff, then posts kaiguan02Clicked.
 * Turning off shows m_uiShoudiantongMengban 0.3 seconds later, and turning on hides it after the
 * same delay.
 */
using DG.Tweening;
using UnityEngine;

public class OBJkaiguan02Controller : MonoBehaviour
{

	public enum StateKaiGuan
	{
		StateOn,
		StateOff,
	};
	private int layerInt;

    public StateKaiGuan mStateKaiGuan;

    public GameObject m_uiShoudiantongMengban;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
    }

    void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit, 20f, layerInt);
			if (hit.collider)
			{
				if (hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
				{
					Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
					Debug.Log(hit.collider.gameObject.name);

                    // hitObjState runs before kaiguan02Clicked is posted, so listeners to that
                    // message see the state already flipped and the on or off message already
                    // sent.
                    hitObjState();

					NotificationCenter.DefaultCenter().
						PostNotification(hit.collider.gameObject.GetComponent<OBJdashuController>(),
						                 @"kaiguan02Clicked");
				}
			}
		}
	}

	private void hitObjState()
	{
		// Start leaves the state as set in the Inspector, which decides whether the first click
		// turns the switch off or on.
		if (mStateKaiGuan == StateKaiGuan.StateOn)
		{
			turnOff();
			mStateKaiGuan = StateKaiGuan.StateOff;
			NotificationCenter.DefaultCenter().
				PostNotification(this.GetComponent<OBJkaiguan02Controller>(),
				                 @"KaiguanTurnOff");
		}
		else
		{

			turnOn();
			mStateKaiGuan = StateKaiGuan.StateOn;
			NotificationCenter.DefaultCenter().
				PostNotification(this.GetComponent<OBJkaiguan02Controller>(),
				                 @"KaiguanTurnOn");
		}
	}

    /// <summary>
    /// turnOff and turnOn only animate and set the overlay. They leave mStateKaiGuan alone and post
    /// nothing, so calling them directly leaves the state out of step.
    /// </summary>
    public void turnOff()
    {
        GetComponent<tk2dSpriteAnimator>().Play("trunOff");
        SoundManager.instance.effect_youxijiClicked();
        DOTween.Sequence().AppendInterval(0.3f).AppendCallback(delegate
                                                          {
                                                              m_uiShoudiantongMengban.SetActive(true);
                                                          }).Play();
    }

    public void turnOn()
    {
        GetComponent<tk2dSpriteAnimator>().Play("trunOn");
        SoundManager.instance.effect_youxijiClicked();
        DOTween.Sequence().AppendInterval(0.3f).AppendCallback(delegate
        {
            m_uiShoudiantongMengban.SetActive(false);
        }).Play();
    }
}
