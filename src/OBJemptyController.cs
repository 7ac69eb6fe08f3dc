/*
 * Logs left clicks that hit this object. The public hitObjState plays a laugh sound from
 * SoundManager while mEmptyState is dashu_Closed. The click handler itself never calls
 * hitObjState, and nothing in this class changes the state, so every outside call in that state
 * plays the sound again.
 */
using UnityEngine;

public class OBJemptyController : MonoBehaviour
{
	public AudioSource effect_validvalid;

	public enum EmptyState
	{
		dashu_Closed,
		dashu_Show,
	};
	private int layerInt;

    public EmptyState mEmptyState;
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");

        // Start resets the state to dashu_Closed, whatever the Inspector holds.
        mEmptyState = EmptyState.dashu_Closed;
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
                }
            }
        }
    }

	public void hitObjState()
	{
		
		if (mEmptyState == EmptyState.dashu_Closed)
		{
			playShow();
		}
		else if(mEmptyState == EmptyState.dashu_Show)
		{
            
		}
	}
	public  void playShow()
	{
        SoundManager.instance.effect_manlaugh();
    }
	private void playClose()
	{

	}

	public void effect_play()
	{
	}

}
