/*
 * Shows at most one of three sprites by setting alpha. flashShow first hides all three. A value of
 * 0 leaves them all hidden, 2 and 3 show content02 and content03, and any other value shows
 * content01.
 */
using UnityEngine;
using DG.Tweening;
public class OBJTVcontroller : MonoBehaviour {

	public GameObject content01;
	public GameObject content02;
	public GameObject content03;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void flashShow(int i){

		flashHiden ();

		if (i == 0) {
			return;
		}

		// content01 is the fallback, so flashShow(1) or flashShow(7) both show it.
		GameObject obj = content01;

		if (i == 2) {
			obj = content02;
		} else if (i == 3) {
			obj = content03;
		}

		showContent (obj);
	}

	public void flashHiden(){
		hidenContent (content01);
		hidenContent (content02);
		hidenContent (content03);
	}


	private void hidenContent(GameObject obj){
		obj.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
	}

	private void showContent(GameObject obj){
		obj.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
	}

}
