/*
 * Polls for a left mouse press each frame and casts a ray from the main camera, up to 20 units,
 * against the gameActorLayer mask only. When the hit has a BoxCollider and its object shares this
 * object's name, it posts "InputBoxClicked". The match is by name, so another object on that layer
 * with the same name also triggers it.
 */
using UnityEngine;

public class OBJInputBoxController : MonoBehaviour {
    public AudioSource OBJEffectSource;
	// Use this for initialization
    private int layerInt;
    public bool isNumRight = false;
    void Start () {
        layerInt = LayerMask.GetMask("gameActorLayer");
    }
	
	// Update is called once per frame
	void Update () {
        //射线判断按钮是否被点击
        if (Input.GetMouseButtonDown(0)) {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            // The return value is ignored. When nothing is hit, hit.collider stays null and the
            // condition below fails.
            Physics.Raycast(ray, out hit, 20, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == gameObject.name) {
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5f);

                Debug.Log(hit.collider.gameObject.name);
                hitObjState();
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "InputBoxClicked");
            }
        }
    }

    //OBJInputBoxController的状态
    private void hitObjState() {
    }

    /// <summary>
    /// Plays the assigned AudioSource on request; this class never calls it itself.
    /// </summary>
    public void OBJEffectSourcePlay() {
        OBJEffectSource.Play();
    }
}
