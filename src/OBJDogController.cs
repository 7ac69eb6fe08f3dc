/*
 * Drives the dog actor. A left click that raycasts onto this same-named object posts DogClicked,
 * and public methods play the dogsit, dogeat and dogwalk tk2d clips or a delayed bark sound. Start
 * gathers all AudioSources on the object for the bark.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OBJDogController : MonoBehaviour
{
    public AudioSource[] arrAllAudioSource;

    public GameObject m_cat;
    public GameObject m_dashu;
    public GameObject m_zhentou;
    public GameObject m_mianhua;

    public enum GameActorsState
    {
        ActorsState01,
        ActorsState02,
        ActorsZhayanjing,
        ActorsStayOnGuizi,
        ActorReadyToWin
    };

    public GameActorsState mGameActorsState;
    int layerInt;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        // Replaces any Inspector assignment with the components found on this object;
        // effect_DogJiao needs at least two of them.
        arrAllAudioSource = GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            Physics.Raycast(ray, out hit, 20, layerInt);

            // Matching is by name on gameActorLayer within 20 units; a miss leaves hit.collider
            // null and nothing is posted.
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() &&
                hit.collider.gameObject.name == gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
                hitObjState();

                NotificationCenter.DefaultCenter()
                    .PostNotification(hit.collider.gameObject.GetComponent<RectTransform>(), "DogClicked");
            }
        }
    }

    void hitObjState()
    {
        if (mGameActorsState == GameActorsState.ActorsState01)
        {
        }
        else if (mGameActorsState == GameActorsState.ActorsState02)
        {
        }
    }

    public void dogsit()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dogsit");
    }

    public void dogeat()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dogeat");
    }

    public void dogwalk()
    {
        GetComponent<tk2dSpriteAnimator>().Play("dogwalk");
    }

    /// <summary>
    /// Plays only when SoundManager reports music on, after a 0.15 second delay. The integer
    /// Random.Range excludes its upper bound 2, so source 0 or 1 is picked at random.
    /// </summary>
    public void effect_DogJiao()
    {
        if (SoundManager.instance.isMusicOn())
            DOTween.Sequence().AppendInterval(0.15f).AppendCallback(() =>
            {
                arrAllAudioSource[Random.Range(0, 2)].Play();
            }).Play();
    }
}
