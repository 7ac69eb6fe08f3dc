using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TipImageController : MonoBehaviour {
	

	public List<Sprite> mListSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// c_intNum is 1-based: 1 shows mListSprite[0]; 0 or more than the list count throws.
	/// </summary>
	public void changeTheImage(int c_intNum)
	{
		gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = mListSprite [c_intNum-1];
	}
}
