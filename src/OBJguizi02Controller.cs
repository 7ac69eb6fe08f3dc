/*
 * Opens and closes this object on each click. hitObjState reads mGuiziState, plays the open or
 * close tk2d clip, flips the state and plays effect_opengate. It then schedules itemsContained and
 * every entry of itemsContainedGroup to be shown or hidden 0.1 seconds later. After that, the
 * click posts onOBJGuizi03Clicked with this object's RectTransform. Start does not touch
 * mGuiziState, so the Inspector value decides whether the first click opens or closes.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class OBJguizi02Controller : MonoBehaviour
{
	public AudioSource effect_opengate;

	public enum GuiziState
	{
		guizi_Opend,
		guizi_Closed,
	};
	/// <summary>
	/// Bit mask for gameActorLayer, built once in Start; it limits the click ray to that layer.
	/// </summary>
	private int layerInt;

    public GameObject itemsContained;

    public GameObject[] itemsContainedGroup;

    public GuiziState mGuiziState;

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
					hitObjState();

					Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
					Debug.Log(hit.collider.gameObject.name);

					NotificationCenter.DefaultCenter().
										PostNotification(gameObject.GetComponent<RectTransform>(),
                                           @"onOBJGuizi03Clicked");
				}
			}
		}
	}

	private void hitObjState()
	{
		// The state is read once here, and playOpen and playClose flip it, so the else branch does
		// not also run in the same call.
		if (mGuiziState == GuiziState.guizi_Closed)
		{
			playOpen();
			setItemVisiable();
            setAllItemVisiable();
		}
		else if(mGuiziState == GuiziState.guizi_Opend)
		{

			playClose();
			setItemInVisiable();
            setAllItemInVisiable();
		}
	}

    //设置里面的物件是可以显现出来
    private void setItemVisiable()
    {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
														  {
															  // The null check runs when the callback fires, so an
															  // empty itemsContained slot is simply skipped.
															  if (itemsContained == null)
															  {
																  return;
															  }
														      itemsContained.SetActive(true);
														  }).Play();

	}

    //设置里面的物件是消失
    private void setItemInVisiable()
    {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
														  {
															  if (itemsContained == null)
															  {
																  return;
															  }
															  itemsContained.SetActive(false);
														  }).Play();
	}

    //设置里面的物件是可以显现出来
    private void setAllItemVisiable()
    {
        // With an empty group, no sequence is created at all.
        if (itemsContainedGroup.Length == 0)
        {
            return;
        }

        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
                                                          {
                                                              // The array is read when the callback fires, 0.1
                                                              // seconds after the click, so its entries at that
                                                              // moment are the ones changed.
                                                              foreach (var item in itemsContainedGroup)
                                                              {
                                                                  // Empty slots are skipped, so one missing entry does
                                                                  // not stop the rest of the group from changing.
                                                                  if (item == null)
                                                                  {
                                                                      continue;
                                                                  }
                                                                  item.SetActive(true);
                                                              }
                                                          }).Play();

    }

    //设置里面的物件是消失
    private void setAllItemInVisiable()
    {
        // Same rule as when showing: nothing is scheduled for an empty group.
        if (itemsContainedGroup.Length == 0)
        {
            return;
        }

        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
                                                          {
                                                              foreach (var item in itemsContainedGroup)
                                                              {
                                                                  if (item == null)
                                                                  {
                                                                      continue;
                                                                  }
                                                                  item.SetActive(false);
                                                              }
                                                          }).Play();
    }

    private void playOpen()
    {
        GetComponent<tk2dSpriteAnimator>().Play("open");
        // The state flips at once, before the delayed show runs, so a second click within 0.1
        // seconds already sees the object as open and closes it.
        mGuiziState = GuiziState.guizi_Opend;
        effect_opengate_play();
    }

    private void playClose()
    {
        GetComponent<tk2dSpriteAnimator>().Play("close");
        mGuiziState = GuiziState.guizi_Closed;
        effect_opengate_play();
    }

    public void effect_opengate_play()
	{
		// Both opening and closing play this AudioSource, so effect_opengate must be assigned.
		effect_opengate.Play();

	}
}
