using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shows or hides img02 only; img01 is never changed here.
/// </summary>
public class objBingXiangImgController : MonoBehaviour {



	public GameObject img01;

	public GameObject img02;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OpenBingxiang()
	{
		img02.SetActive (true);
	}

	public void CloseBingxiang()
	{
		img02.SetActive (false);
	}


}
