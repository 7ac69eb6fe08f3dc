/*
 * Turns a scene object into a clickable window. When a left click's main-camera raycast, limited
 * to 20 units on gameActorLayer, hits a BoxCollider whose object shares this one's name, the
 * component posts a notification. The notification's name is the Inspector string whichWindow, and
 * the component passes itself as sender.
 */
using UnityEngine;
public class windowsItemContrller : MonoBehaviour {

	int layerInt;
    public string whichWindow;
    // Use this for initialization
    void Start () {
        layerInt = LayerMask.GetMask("gameActorLayer");
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == this.gameObject.name)
            {
                hitObjState();

                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
                Debug.Log(hit.collider.gameObject.name);
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<windowsItemContrller>(), whichWindow);
            }
        }
    }
    void hitObjState(){

     }
}
