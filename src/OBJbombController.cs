/*
 * Plays the bomb's "weibaozha" and "bomb" tk2d clips when other scripts call them. A left click
 * that raycasts onto this same-named object only draws a red debug line for five seconds and logs
 * the name.
 */
using UnityEngine;

public class OBJbombController : MonoBehaviour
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

            // Limited to 20 units and gameActorLayer; a miss leaves hit.collider null.
            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    public void hitObjState()
    {
    }

    public void playShow()
    {
    }

    public void playWeibaozha()
    {
        GetComponent<tk2dSpriteAnimator>().Play("weibaozha");
    }

    public void playBomb()
    {
        GetComponent<tk2dSpriteAnimator>().Play("bomb");
    }
}
