/*
 * Toggles this object between open and closed on each click. A hit flips mDoorState, plays the
 * opendoor or closedoor clip and the effect_opengate sound, shows or hides itemsContained 0.1
 * seconds later, then posts DoorClicked. hitObjState is public, so other code can toggle it the
 * same way a click does. Start sets the state to closed, so the first toggle always opens it.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class OBJdoorController : MonoBehaviour
{
	public AudioSource effect_opengate;

	public enum DoorState
	{
		door_Opend,
		door_Closed,
	};
	private int layerInt;

    public DoorState mDoorState;

    public GameObject itemsContained;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");

        mDoorState = DoorState.door_Closed;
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
                    hitObjState();

                    Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
                    Debug.Log(hit.collider.gameObject.name);

					NotificationCenter.DefaultCenter().
										PostNotification(gameObject.GetComponent<qukuanjiController>(),
                                         @"DoorClicked");
                }
            }
        }
    }

	public void hitObjState()
	{
		
		if (mDoorState == DoorState.door_Closed)
		{
			// playOpenGate and playCloseGate flip the state themselves, so the state is read once
			// here and only one branch runs per call.
			playOpenGate();
            setItemVisiable();
		}
		else if(mDoorState == DoorState.door_Opend)
		{

			playCloseGate();
			setItemInVisiable();
		}
	}
	private void playOpenGate()
	{
		GetComponent<tk2dSpriteAnimator>().Play("opendoor");
		mDoorState = DoorState.door_Opend;
        effect_opengate_play();
	}
	private void playCloseGate()
	{
		GetComponent<tk2dSpriteAnimator>().Play("closedoor");
		mDoorState = DoorState.door_Closed;
        effect_opengate_play();
    }

    //设置里面的物件是可以显现出来
    private void setItemVisiable()
    {
		// The contents change 0.1 seconds after the call, not at once. Each call builds its own
		// sequence, so after two quick clicks both callbacks still run.
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
															  {
															      // itemsContained has no null check here, so it must
															      // be assigned before the callback fires or the
															      // callback throws.
															      itemsContained.SetActive(true);
															  }).Play();

	}

    //设置里面的物件是消失
    private void setItemInVisiable()
    {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
														  {
														      itemsContained.SetActive(false);
														  }).Play();
	}

	public void effect_opengate_play()
	{

		// Both opening and closing play this same AudioSource, so effect_opengate must be
		// assigned.
		effect_opengate.Play();

	}
}
