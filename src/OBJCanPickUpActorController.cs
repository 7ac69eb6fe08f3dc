/*
 * On each left click, raycasts from the main camera against gameActorLayer. When the hit collider
 * has a BoxCollider and shares this object's name, it posts onClicked with the hit object's
 * RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class OBJCanPickUpActorController : MonoBehaviour
{
    int layerInt;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // The return value is ignored; on a miss hit stays default, its collider is null, and
            // the check below fails.
            Physics.Raycast(ray, out hit, 20, layerInt);

            // Matching is by name, so any same-named object with a BoxCollider on the layer counts
            // as this one.
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();

                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                NotificationCenter.DefaultCenter()
                    .PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "onClicked");
            }
        }
    }

    void hitObjState()
    {
    }
}
