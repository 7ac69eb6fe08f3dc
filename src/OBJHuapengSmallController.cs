/*
 * Handles left clicks on this object. Each click casts a ray from the main camera, up to 20 units
 * into gameActorLayer. A hit counts when the nearest collider is a BoxCollider on an object with
 * this object's name. The click then runs hitObjState, which plays the huapengdashu clip while
 * mHuaPengState is huapeng_init, and posts HuaPengClicked with the hit object's RectTransform.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;



public class OBJHuapengSmallController : MonoBehaviour
{
	public AudioSource effect_opengate;

	public enum HuaPengState
	{
		huapeng_init,
        huapeng_dashu,
		huapeng_qiepian,
	};
	private int layerInt;

    public HuaPengState mHuaPengState;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");

        // Start overwrites any Inspector value, and nothing in this class moves the state on, so
        // every matching click replays the same clip.
        mHuaPengState = HuaPengState.huapeng_init;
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
				// The match is by name, so any object in the layer named like this one also counts
				// as a click on it.
				if (hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
				{
					hitObjState();

					Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
					Debug.Log(hit.collider.gameObject.name);
                    NotificationCenter.DefaultCenter().
						    PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(),
						                     @"HuaPengClicked");
                }
			}
		}
	}

	private void hitObjState()
	{
		
		if (mHuaPengState == HuaPengState.huapeng_init)
		{
			GetComponent<tk2dSpriteAnimator>().Play("huapengdashu");
		}
		else if(mHuaPengState == HuaPengState.huapeng_qiepian)
		{
           
		}
	}
	public void effect_opengate_play()
	{
		effect_opengate.Play();

	}
	
}
