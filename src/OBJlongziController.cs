/*
 * Represents a cage door with two state objects. openLongzi and closeLongzi swap which of openDoor
 * and closeDoor is active, record the new DoorState and play the gate sound. hitObjState picks the
 * opposite of the current state. Update raycasts left clicks against this object on
 * gameActorLayer, drawing a debug line and logging its name on a hit.
 */
using UnityEngine;

public class OBJlongziController : MonoBehaviour {
    public AudioSource effect_opengate;

    int layerInt;
    public GameObject   openDoor;
    public GameObject   closeDoor;
    public DoorState mDoorState;
    public enum DoorState
    {
        opened,
        closed
    }
    // Use this for initialization
    void Start () {
        layerInt = LayerMask.GetMask("gameActorLayer");
        // Starts closed whatever the Inspector holds; the door objects' visibility stays as set in
        // the scene until openLongzi or closeLongzi runs.
        mDoorState = DoorState.closed;
    }
    public void openLongzi()
    {
        openDoor.gameObject.SetActive(true);
        closeDoor.gameObject.SetActive(false);
        mDoorState = DoorState.opened;
        effect_opengate_play();

    }

    public void closeLongzi()
    {
        openDoor.gameObject.SetActive(false);
        closeDoor.gameObject.SetActive(true);
        mDoorState = DoorState.closed;
        effect_opengate_play();
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, 20, layerInt);
            if (hit.collider && hit.collider.GetComponent<BoxCollider>() && hit.collider.gameObject.name == this.gameObject.name)
            {
                Debug.DrawLine(ray.origin, hit.point, new Color(255, 0, 0), 5);
                Debug.Log(hit.collider.gameObject.name);

            }
        }
    }
    void hitObjState()
    {
        if (mDoorState == DoorState.closed)
        {
            openLongzi();
            mDoorState = DoorState.opened;
        }
        else if (mDoorState == DoorState.opened)
        {
            closeLongzi();
            mDoorState = DoorState.closed;
        }

    }

    public void effect_opengate_play()
    {
        effect_opengate.Play();
    }
}
