/*
 * Turns a left click on this object, found by a layer-filtered raycast and matched by name, into
 * an "XiangboClicked" notification, and offers a public method that plays the gate sound.
 */
using UnityEngine;

public class OBJxiangboController : MonoBehaviour {
	// The sounds to play
	public	AudioSource effect_opengate;
	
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
			if (hit.collider&&hit.collider.GetComponent<BoxCollider>()) 
			{
				if(hit.collider.gameObject.name == gameObject.name)
				{
					hitObjState();
					Debug.DrawLine(clickRay.origin,hit.point,new Color(255,0,0),5);
					Debug.Log(hit.collider.gameObject.name);
					
					// The sender is whatever qukuanjiController sits on this object, or null if
					// there is none.
					NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<qukuanjiController>(),"XiangboClicked");
				}
			}
		}
	}
	
	public void hitObjState()
	{
		
	}
	
	public void effect_opengate_play()
	{
		effect_opengate.Play();
	}
	
}
