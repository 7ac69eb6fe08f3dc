/*
 * Toggles a door on click. A left click that raycasts onto this same-named object flips mDoorState
 * between closed and open, plays the "open" or "close" tk2d clip with a sound, and shows or hides
 * itemsContained 0.3 seconds later. Start forces the closed state whatever the Inspector holds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OBJbangongshidoor : MonoBehaviour
{
    public enum DoorState
    {
        door_Opend,
        door_Closed
    };

    /// <summary>
    /// Must be assigned, because both delayed callbacks call SetActive on it with no null check.
    /// </summary>
    public GameObject itemsContained;

    public DoorState mDoorState;
    int layerInt;

    public AudioSource effect_opengate;

    // Use this for initialization
    void Start()
    {
        layerInt = LayerMask.GetMask("gameActorLayer");
        mDoorState = DoorState.door_Closed;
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
                // The state flips before the debug draw and log, on the same frame as the click.
                hitObjState();
                Debug.DrawLine(ray.origin, hit.point, new Color(255f, 0, 0), 5f);
                Debug.Log(hit.collider.gameObject.name);
            }
        }
    }

    void hitObjState()
    {
        if (mDoorState == DoorState.door_Closed)
        {
            playOpenGate();
            setItemVisiable();
        }
        else if (mDoorState == DoorState.door_Opend)
        {
            playCloseGate();
            setItemInVisiable();
        }
    }

    private void playOpenGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("open");
        mDoorState = DoorState.door_Opend;
        effect_opengate_play();
    }

    private void playCloseGate()
    {
        GetComponent<tk2dSpriteAnimator>().Play("close");
        mDoorState = DoorState.door_Closed;
        effect_opengate_play();
    }

    private void setItemVisiable()
    {
        // Each click queues its own sequence with the same 0.3 second delay. Two quick clicks
        // therefore run show and then hide in click order, ending with the contents hidden.
        DOTween.Sequence().AppendInterval(0.3f).AppendCallback(() => { itemsContained.SetActive(true); }).Play();
    }

    private void setItemInVisiable()
    {
        DOTween.Sequence().AppendInterval(0.3f).AppendCallback(() => { itemsContained.SetActive(false); }).Play();
    }

    public void effect_opengate_play()
    {
        // Must be assigned; opening and closing share this one sound.
        effect_opengate.Play();
    }
}
