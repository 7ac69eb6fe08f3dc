/*
 * Toggles this object between open and closed on each click, starting closed. A click plays the
 * open or close clip and effect_opengate and flips mGuiziState. Then, 0.1 seconds later, it shows
 * or hides itemsContained and item02Contained together. This controller posts no notification.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class OBJguiziController : MonoBehaviour
{
	public AudioSource effect_opengate;

	public enum GuiziState
	{
		guizi_Opend,
		guizi_Closed,
	};
	private int layerInt;

    public GameObject itemsContained;

    public GameObject item02Contained;

    public GuiziState mGuiziState;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");

        mGuiziState = GuiziState.guizi_Closed;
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
				}
			}
		}
	}

	private void hitObjState()
	{
		if (mGuiziState == GuiziState.guizi_Closed)
		{
			playOpen();
			setItemVisiable();
		}
		else if(mGuiziState == GuiziState.guizi_Opend)
		{

			playClose();
			setItemInVisiable();
		}
	}

    //设置里面的物件是可以显现出来
    private void setItemVisiable()
    {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(delegate
														  {
															  // The first return ends the whole callback, so with
															  // itemsContained empty, item02Contained is not
															  // changed either, even when it is assigned.
															  if (itemsContained == null)
															  {
																  return;
															  }
															  itemsContained.SetActive(true);
															  // A missing item02Contained only skips the second
															  // object; the first has already changed.
															  if (item02Contained == null)
															  {
																  return;
															  }
															  item02Contained.SetActive(true);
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
															  // Same order as when showing: hiding item02Contained
															  // depends on itemsContained being assigned.
															  itemsContained.SetActive(false);
															  if (item02Contained == null)
															  {
																  return;
															  }
															  item02Contained.SetActive(false);
														  }).Play();
	}
	private void playOpen()
	{
		GetComponent<tk2dSpriteAnimator>().Play("open");
		// The state changes here, before the delayed show runs, so a second click within 0.1
		// seconds already sees the object as open and reverses it.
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
		effect_opengate.Play();

	}
}
