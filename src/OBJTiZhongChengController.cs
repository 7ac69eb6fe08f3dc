/*
 * Drives an arrow gauge: each state method spins the arrow by a fixed relative angle with a
 * bouncing one-second tween.
 */
using UnityEngine;
using DG.Tweening;

public class OBJTiZhongChengController : MonoBehaviour {
	public GameObject OBJJiantou;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void turnDegredd(float ang)
	{
		// LocalAxisAdd makes turns cumulative, so State01 followed by State02 nets zero rotation.
		OBJJiantou.transform.DOLocalRotate(new Vector3(0,0,-ang),1,RotateMode.LocalAxisAdd).SetEase(Ease.OutBounce);
	}
	
	public void State01Maomi()
	{
		turnDegredd(120);
	}
	public void State02None()
	{
		turnDegredd(-120);
	}
	public void State03MaomiAndBalloon()
	{
		turnDegredd(30);
	}
}
