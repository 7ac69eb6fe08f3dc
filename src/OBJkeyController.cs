/*
 * Reports left clicks on this object by posting KeyClicked through NotificationCenter, after the
 * same raycast and name check the other clickable objects use. hitObjState is empty, so apart from
 * the debug output the post is the click's only effect.
 */
using UnityEngine;
using DG.Tweening;
public class OBJkeyController : MonoBehaviour {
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
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJdashuController>(), "KeyClicked");
            }
        }
    }

    private void hitObjState()
    {
        
    }
    /// <summary>
    /// Plays effect_opengate. Nothing in this class reaches it from a click.
    /// </summary>
    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
