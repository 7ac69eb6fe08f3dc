/*
 * Plays the "weibaozha" or "bomb" sprite animation on this object's own tk2d animator when called
 * from outside; its click raycast only draws a debug line and logs the name.
 */
using UnityEngine;

public class OBJzhadanController : MonoBehaviour {
	// The layer that the objects are on
	int layerInt;
	
	void Start () {
		layerInt = LayerMask.GetMask("gameActorLayer");
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(clickRay,out hit,20,layerInt);
			// A miss within 20 units leaves hit.collider null, so nothing is logged.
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

	public void hitObjState()
	{
		
	}
	
	public void playShow()
	{
		
	}
	
	public void playWeibaozha()
	{
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("weibaozha");
	}
	public void playBomb()
	{
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("bomb");
	}

}
