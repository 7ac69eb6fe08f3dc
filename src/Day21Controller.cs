/*
 * Runs one puzzle scene by reacting to notifications from NotificationCenter, which it subscribes
 * to in Start. Drop events supply a dragged item and a target object. The handler compares the
 * item's name before its first underscore and the target's full name against fixed pairs, then
 * plays DOTween timelines that end in GameLose(21, 1), GameClear, or an unlock. Cabinet
 * notifications turn m_citie's collider on or off. Drops that match no pair are reposted as
 * "onClicked".
 */
using UnityEngine;
using DG.Tweening;


public class Day21Controller : MonoBehaviour {

	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_gameCamera;
	public GameObject m_Boxkey;
	public GameObject m_Locker;
	public GameObject m_maoxiangzi;
	public GameObject m_citie;
	public GameObject m_guizi;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onOBJGuiziClicked");
		// The collider stays off until a cabinet notification reports a state other than
		// guizi_Closed.
		m_citie.GetComponent<BoxCollider> ().enabled = false;
	}
	void onOBJGuiziClicked(Notification note)
	{
		if (m_citie == null) {
			return;
		}
		// Only guizi_Closed disables the collider; every other cabinet state enables it.
		if (m_guizi.GetComponent<OBJguiziCanCloseController> ().mGuiziState == OBJguiziCanCloseController.GuiziState.guizi_Closed) {
			m_citie.GetComponent<BoxCollider>().enabled = false;
		} else {
			m_citie.GetComponent<BoxCollider>().enabled = true;
		}
	}
	void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
		// This only logs which camera state the sender is in; any state other than rightScene or
		// middleScene logs nothing beyond "SceneChange".
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
		} else if(note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene){
			Debug.Log ("middleScene");
		}
	}
	// Update is called once per frame
	void Update () {

	}
	void onDragEventHandle(Notification note)
	{
		// selfOBJ is the dragged item and otherOBJ is what it was dropped on. Items are matched by
		// the text before the first '_', so "Imageitem16Chuizi_2" matches "Imageitem16Chuizi";
		// targets must match by full name.
		GameObject Obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject Obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + Obj01.name);
		Debug.Log (" the obj is :" + Obj02.name);

        /************** 21-1*****************/
        if (Obj01.name.Split ('_') [0] == "Imageitem16Chuizi" && Obj02.name == "OBJmaoxiangzi" || Obj01.name.Split ('_') [0] == "Imageitem16Chuizi" && Obj02.name == "OBJlocker") {
			// Because && binds tighter than ||, this branch runs when Imageitem16Chuizi is dropped
			// on either OBJmaoxiangzi or OBJlocker.
			Obj01.GetComponent<tk2dSprite> ().SortingOrder = 5;
			Obj01.transform.position = new Vector3 (1.784595F, -0.1499543F, 2F);
			Obj01.transform.DORotate (new Vector3 (0, 0, 45), 0.5f);
            
			// This branch never unlocks the game. It reaches GameLose(21, 1) about 2.15 s after
			// the drop (0.5 + 0.15 + 1.5).
			GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ().AppendInterval(0.5f).AppendCallback(()=>{
				Obj01.transform.DORotate (new Vector3 (0, 0, -15), 0.15f);
			}).AppendInterval(0.15F).AppendCallback(()=>{
				m_ODashu.GetComponent<OBJdashuController> ().playDashuAngry ();
				SoundManager.instance.effect_LieFeng();
				Destroy(Obj01);
				// This fades the locker's alpha to 0 over 0.3 s and then destroys it. A single
				// Yoyo loop plays only the forward fade.
				DOTween.To (() => m_Locker.GetComponent<tk2dSprite> ().color, x => m_Locker.GetComponent<tk2dSprite> ().color = x, new Color (1, 1, 1, 0), 0.3F).SetLoops (1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete (() => {
					Destroy(m_Locker);
				});
			}).AppendInterval(1.5f).AppendCallback(()=>{
                Debug.Log("gamelose 21-1");
				GameManager.instance.GameLose (21, 1);
			}).Play ();
			
		}
		else if (Obj01.name.Split ('_') [0] == "Imageitem34CiTie" && Obj02.name == "OBJempty") {
			Obj01.transform.position = new Vector3 (-12.69F, -3.8F, 0);
			// The item swings toward 100° three times, each swing taking 0.3 s. With an odd Yoyo
			// count it ends on the 100° side, about 0.9 s after the drop.
			Obj01.transform.Rotate (0, 0, 110);
			GetComponent<DaysController> ().GameLock ();
			Obj01.transform.DORotate (new Vector3 (0, 0, 100), 0.3F).SetEase (Ease.InOutSine).SetLoops(3,LoopType.Yoyo).OnComplete (() => {
				m_Boxkey.transform.DOMove (new Vector3 (-13.0295F, -3.668617F, 0), 0.5F);
				// The key is moved and given a live collider before the item fades. GameUnLock
				// waits until the fade's OnComplete.
				m_Boxkey.GetComponent<BoxCollider> ().enabled = true;
				DOTween.To (() => Obj01.GetComponent<tk2dSprite> ().color, x => Obj01.GetComponent<tk2dSprite> ().color = x, new Color (1, 1, 1, 0), 0.3F).SetLoops (1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete (() => {
					Destroy(Obj01);
					GetComponent<DaysController>().GameUnLock();
				});
			});
		}
		else if (Obj01.name.Split ('_') [0] == "Imageitem33key" && Obj02.name == "OBJlocker") 
		{
            // The locker fade and the sound and clear timer run independently. GameClear fires 2.4
            // s after the drop, whether or not the box animation has finished.
            Destroy (Obj01);
			GetComponent<DaysController> ().GameLock ();
			DOTween.To (() => Obj02.GetComponent<tk2dSprite> ().color, x => Obj02.GetComponent<tk2dSprite> ().color = x, new Color (1, 1, 1, 0), 0.3F).SetLoops (1, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete (() => {
				Destroy(Obj02);
				m_maoxiangzi.GetComponent<tk2dSpriteAnimator>().Play("maoxiangziOpen");
            });
			/**********/
			DOTween.Sequence ().AppendInterval(0.9f).AppendCallback(()=>{
				SoundManager.instance.effect_CatHappy();
			}).AppendInterval(1.5f).AppendCallback(()=>{
				GameManager.instance.GameClear ();
			}).Play ();
		}
		else {
			// The 0.05 s delay runs before the item's RectTransform is reposted as "onClicked" for
			// any pair not matched above.
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback(() => {
					NotificationCenter.DefaultCenter ().PostNotification (Obj01.gameObject.GetComponent<RectTransform> (), "onClicked");
				})
				.Play();
		}
	
	}
	/// <summary>
	/// Cat clicks have no effect in this scene.
	/// </summary>
	void CatClicked(Notification note)
	{
		
	}
}
