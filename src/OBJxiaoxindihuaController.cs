/*
 * Tracks whether a notice label has been shown; playShowLabel plays its "showLabel" animation and
 * flips the state, while clicks found by the raycast are only drawn and logged.
 */
using UnityEngine;

public class OBJxiaoxindihuaController : MonoBehaviour {
	public enum XiaoxindihuaState
	{
		label_noshow = 0,
		label_showed = 1,
	}
	
	// The layer that the objects are on
	int layerInt;
	
	/// <summary>
	/// Reset to label_noshow in Start, so it reads label_showed only after playShowLabel runs.
	/// </summary>
	public XiaoxindihuaState mNoticeState;
	
	void Start () {
		layerInt = LayerMask.GetMask("gameActorLayer");
		
		mNoticeState = XiaoxindihuaState.label_noshow;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(clickRay,out hit,20,layerInt);
			if (hit.collider&&hit.collider.GetComponent<BoxCollider>()) 
			{
				if(hit.collider.gameObject.name == gameObject.name)
				{
					Debug.DrawLine(clickRay.origin,hit.point,new Color(255,0,0),5);
					Debug.Log(hit.collider.gameObject.name);
				}
			}
		}
	}
	
	void hitObjState()
	{
		playShowLabel();
	}
	
	public void playShowLabel()
	{
		// The animator must be on this same object.
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("showLabel");
		mNoticeState = XiaoxindihuaState.label_showed;
	}
}
