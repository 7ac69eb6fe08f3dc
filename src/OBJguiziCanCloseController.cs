/*
 * Toggles this object between open and closed on each click. A click plays the open or close clip
 * and a SoundManager button sound, shows or hides itemsContained 0.1 seconds later, then posts
 * onOBJGuiziClicked. Start sets the state to open, so the first click closes the object and hides
 * its contents.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class OBJguiziCanCloseController : MonoBehaviour
{

	public enum GuiziState
	{
		guizi_Opend,
		guizi_Closed,
	};
	private int layerInt;

    public GameObject itemsContained;

    public GuiziState mGuiziState;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mGuiziState = GuiziState.guizi_Opend;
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
                                           @"onOBJGuiziClicked");
				}
			}
		}
	}

	private void hitObjState()
	{
		// The helpers flip the state, so reading it once here means each click runs exactly one
		// branch.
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
														      // There is no null check here, so itemsContained
														      // must be assigned before the first click or the
														      // callback throws when it fires.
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

    private void playOpen()
    {
        GetComponent<tk2dSpriteAnimator>().Play("open");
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
        // The sound comes from the shared SoundManager rather than an AudioSource field, so this
        // class needs no audio slot in the Inspector.
        SoundManager.instance.effect_YouxijiBtn();

	}
}
