using UnityEngine;

public class TheManhuaButtonController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The object's name must parse as an int, or int.Parse throws.
		if(DataManager.instance.getManhuaState(int.Parse(gameObject.name)) == DataManager.ManhuaState.r.ToString())
		{
			// Hides the first grandchild once the comic state matches the r value.
			transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
