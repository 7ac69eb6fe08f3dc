using UnityEngine;

public class ResolutionRatioController : MonoBehaviour {
	public float mOrthographicSize = 11.8f;
	// Use this for initialization
	void Start () {
		// For example, 1080x2160 gives 0.5, which passes, while 9:16 gives 0.5625, which does not.
		float ratio = Screen.width * 1.0f / (Screen.height * 1.0f);
		if(ratio <= 0.51)
		{
			Camera.main.GetComponent<Camera>().orthographicSize = mOrthographicSize;
			Camera.main.GetComponent<Camera>().backgroundColor = new Color(0,0,0,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
