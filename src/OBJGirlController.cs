/*
 * Holds the girl actor's animations. play01 and play02 start the "01" and "02" clips and record
 * the matching state, while girlReadBook, girlPengwuguan and girlShit play other tk2d clips
 * without touching state. A left click that raycasts onto this same-named object only draws a
 * debug line and logs the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OBJGirlController : MonoBehaviour
{
    public enum GameActorsState
    {
        None,
        ActorsState01,
        ActorsState02,
        Pazhezhao
    };

    /// <summary>
    /// Starts at None, so hitObjState does nothing until play01 or play02 has set a state.
    /// </summary>
    public GameActorsState mGameActorsState = GameActorsState.None;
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

            Physics.Raycast(ray, out hit, 20, layerInt);

            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    /// <summary>
    /// Toggles between the two states: ActorsState01 plays "02" and ActorsState02 plays "01"; None
    /// and Pazhezhao are left alone.
    /// </summary>
    void hitObjState()
    {
        if (mGameActorsState == GameActorsState.ActorsState01)
        {
            play02();
        }
        else if (mGameActorsState == GameActorsState.ActorsState02)
        {
            play01();
        }
    }

    public void play01()
    {
        GetComponent<tk2dSpriteAnimator>().Play("01");
        mGameActorsState = GameActorsState.ActorsState01;
        OBJEffectSourcePlay();
    }

    public void play02()
    {
        GetComponent<tk2dSpriteAnimator>().Play("02");
        mGameActorsState = GameActorsState.ActorsState02;
        OBJEffectSourcePlay();
    }

    public void girlReadBook()
    {
        GetComponent<tk2dSpriteAnimator>().Play("girlReadBook");
    }

    public void girlPengwuguan()
    {
        GetComponent<tk2dSpriteAnimator>().Play("girlzzpengwuguan");
    }

    public void girlShit()
    {
        GetComponent<tk2dSpriteAnimator>().Play("girlzzshit");
    }

    public void OBJEffectSourcePlay()
    {
    }
}
