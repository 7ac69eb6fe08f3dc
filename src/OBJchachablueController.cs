/*
 * On a left click that raycasts onto this same-named object, posts onClicked with this object's
 * RectTransform and then OBJchachablueClicked with the hit object's OBJdashuController.
 * effect_opengate_play plays the assigned sound for other scripts.
 */
using UnityEngine;

public class OBJchachablueController : MonoBehaviour
{
    int layerInt;
    public AudioSource effect_opengate;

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

            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                // The sender is looked up on the hit object, so it is null when that object has no
                // OBJdashuController.
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJdashuController>(), "OBJchachablueClicked");
            }
        }
    }
    
    void hitObjState()
    {
        NotificationCenter.DefaultCenter()
            .PostNotification(this.gameObject.GetComponent<RectTransform>(), "onClicked");

    }

    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
