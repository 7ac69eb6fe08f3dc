/*
 * Detects left clicks on this object through a layer-filtered raycast and broadcasts an
 * "XianWeiJingClicked" notification carrying the clicked object's controller; it also exposes a
 * method that plays the gate sound.
 */
using UnityEngine;

public class OBJXianweijingController : MonoBehaviour {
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
			// With no hit within 20 units, hit stays default and its collider is null, so this
			// check skips.
			if (hit.collider&&hit.collider.GetComponent<BoxCollider>()) 
			{
				if(hit.collider.gameObject.name == gameObject.name)
				{
					hitObjState();
					Debug.DrawLine(clickRay.origin,hit.point,new Color(255,0,0),5);
					Debug.Log(hit.collider.gameObject.name);
					
					NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJXianweijingController>(),"XianWeiJingClicked");
				}
			}
		}
	}
	
	void hitObjState()
	{
		
	}
	
	public void effect_opengate_play()
	{
		effect_opengate.Play();
	}
	
}
