/*
 * Wraps animation triggers for a clickable object. A left click that hits it posts
 * EmptyMaoliangClicked, and the public methods play named tk2d clips, two of which build the clip
 * name from a state number.
 */
using UnityEngine;
using DG.Tweening;

public class OBJmaoliang : MonoBehaviour {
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
                // The sender is the OBJmaoliang on the hit object, which the name check makes
                // either this one or a same-named copy.
                NotificationCenter.DefaultCenter().PostNotification(hit.collider.gameObject.GetComponent<OBJmaoliang>(), "EmptyMaoliangClicked");
            }
        }
    }

    private void hitObjState()
    {
    }

    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }

    public void dropmaoliang()
    {
        GetComponent<tk2dSpriteAnimator>().Play("maoliang");
    }

    public void maoliangIceToWater(int c_state)
    {
        // The {0:g} format writes the int as plain digits, so c_state 2 plays iceToWater2. Every
        // number passed in needs a clip with that name.
        string animName = string.Format("iceToWater{0:g}", c_state);
        GetComponent<tk2dSpriteAnimator>().Play(animName);
    }

    public void maoliangWaterToIce(int c_state)
    {
        // Uses the same naming rule as maoliangIceToWater, so c_state 3 plays waterToIce3.
        string animName = string.Format("waterToIce{0:g}", c_state);
        GetComponent<tk2dSpriteAnimator>().Play(animName);
    }

    public void maoliangsmoke()
    {
        GetComponent<tk2dSpriteAnimator>().Play("maoliangsmoke");
    }
   
}
