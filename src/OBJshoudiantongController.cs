/*
 * Reports left clicks on this object by posting ShouDianTongClicked. At start it disables the
 * object's OBJCanPickUpActorController when loadedBatteryNum is 0.
 */
using UnityEngine;
using DG.Tweening;

public class OBJshoudiantongController : MonoBehaviour {
    private int layerInt;
    /// <summary>
    /// Read only once, in Start, so changing it later does not re-enable the pick-up controller.
    /// </summary>
    public int loadedBatteryNum = 0;
	// Use this for initialization
	void Start () {
        layerInt = LayerMask.GetMask("gameActorLayer");
        

        if (loadedBatteryNum == 0)
        {
            // With a count of 0, that component is off from the first frame. Any positive count
            // leaves it as configured.
            GetComponent<OBJCanPickUpActorController>().enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20f, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJshoudiantongController>(), "ShouDianTongClicked");
            }
        }
	}
    public void hitObjState()
    {
       
    }
}
