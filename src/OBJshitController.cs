/*
 * Reports left clicks on this object by posting ShitClicked through NotificationCenter once the
 * raycast hits a BoxCollider whose object name matches this one. hitObjState is empty.
 */
using UnityEngine;
using DG.Tweening;
public class OBJshitController : MonoBehaviour {
    private int layerInt;
    public AudioSource effect_opengate;
    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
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
                // The sender is a qukuanjiController looked up on this object, not on the hit
                // object as the other click handlers do.
                NotificationCenter.DefaultCenter().PostNotification(gameObject.GetComponent<qukuanjiController>(), "ShitClicked");
            }
        }
    }

    private void hitObjState()
    {
    }

    /// <summary>
    /// Plays effect_opengate when called. Clicks do not trigger it.
    /// </summary>
    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
