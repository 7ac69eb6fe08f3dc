using UnityEngine;
using DG.Tweening;

public class OBJStarController : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
	}
    public void starShanshuo()
    {
        // Plays the default clip of the Animation component, which must exist.
        GetComponent<Animation>().Play();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
