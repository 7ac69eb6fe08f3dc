/*
 * Posts ImageFadianjiClicked when a left click's ray hits this object. When isCanTouch is false,
 * Start turns off the OBJCanPickUpActorController on the same object.
 */
using UnityEngine;

public class OBJImageFadianjiController : MonoBehaviour
{
    private int layerInt;

    public bool isCanTouch;

    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        if (!isCanTouch)
        {
            GetComponent<OBJCanPickUpActorController>().enabled = false;
        }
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
                // A click counts only when the nearest hit in gameActorLayer, within 20 units, has
                // a BoxCollider and carries this object's name, so same-named objects count too.
                if (hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name)
                {
                    Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5.0f);
                    Debug.Log(hit.collider.gameObject.name);

                    NotificationCenter.DefaultCenter().
                                        PostNotification(hit.collider.gameObject.GetComponent<OBJshoudiantongController>(),
                                                         @"ImageFadianjiClicked");
                }
            }
        }
    }
}
