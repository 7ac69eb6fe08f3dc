/*
 * Runs a hat-shuffling level. Start locks input, makes m_maozi01 play its hit animation twice,
 * shuffles the three hats with timed swaps, and then unlocks. Clicking a hat ends the level
 * through GameManager: OBJmaozi01 wins and any other hat loses.
 */
using UnityEngine;
using DG.Tweening;

public class Day13Controller : MonoBehaviour {


	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	public GameObject m_footprint;
	public GameObject m_Oclock;
	public GameObject m_Oweibolu;
	public GameObject m_gameCamera;

	public GameObject m_maozi00;
	public GameObject m_maozi01;
	public GameObject m_maozi02;
	public GameObject m_maozi03;
	
	/// <summary>
	/// This is the length of each shuffle step in seconds. Each swap tween lasts changetime-0.1 =
	/// 0.26s, so it finishes 0.1s before the next swap starts.
	/// </summary>
	private float changetime = 0.36f;


	// Use this for initialization
	void Start () {

		NotificationCenter.DefaultCenter ().AddObserver (this,"CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		
		playLevel ();


		// Both page buttons stay disabled for the whole level.
		GetComponent<DaysController> ().setLeftBtnDisable ();
		GetComponent<DaysController> ().setRightBtnDisable ();
	}



	


	void playLevel(){

		// This lock is held through the intro and the shuffle. randomChange releases it about 2.5
		// + 2.176 = 4.68s later.
		GetComponent<DaysController> ().GameLock ();
		DOTween.Sequence ()
			.AppendInterval (1)
			.AppendCallback (delegate() {
			m_maozi01.GetComponent<OBJmaoziController>().hitObjState();
		})
			.AppendInterval (1)
			.AppendCallback (delegate() {
			m_maozi01.GetComponent<OBJmaoziController>().hitObjState();
		})
			.AppendInterval (0.5f)
			.AppendCallback (delegate() {
			randomChange();
		})
			.Play ();
		
		
	}

	//场景切换
	void SceneChange(Notification note){

		Debug.Log ("SceneChange");

		// This handler only logs. Each of the two scene states gets a message, and any other state
		// gets none.
		if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log("rightScene");
		} else if(note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log("middleScene");
		}

	}


	// Update is called once per frame
	void Update () {

	}






	//拖拽的时候
	void onDragEventHandle(Notification note){
		
		GameObject obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
		GameObject obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;
		
		
		Debug.Log(" the image is :" + obj01.name);
		Debug.Log(" the obj is :" + obj02.name);
		
		// Split('_')[0] keeps the text before the first underscore, so "Imageitem07doumaobang_1"
		// matches. That pair does nothing. Every other drop is sent "onClicked" after 0.05s, with
		// the item's RectTransform as sender.
		if(obj01.name.Split('_')[0] == "Imageitem07doumaobang" && obj02.name == "OBJCat"){
		}else{
			DOTween.Sequence()
				.AppendInterval (0.05f)
				.AppendCallback(delegate() {
				NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
			})
				.Play ();
			
		}
	}
	
	void CatClicked(Notification note){
		

	}
	void MaoziClicked(Notification note){
		
		Debug.Log (note.sender.name);
		
		// Both branches lock input and resolve the level 1s after the click.
		if(note.sender.name == "OBJmaozi01"){
			
			SoundManager.instance.effect_CatHappy();
			GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ()
				.AppendInterval (1)
				.AppendCallback (delegate() {
				
				GameManager.instance.GameClear ();
				
			})
				.Play ();
			return;
		}else{
			
			GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ()
				.AppendInterval (1)
				.AppendCallback (delegate() {
				Debug.Log("gamelose 13-1");

				GameManager.instance.GameLose (13,1);
			})
				.Play ();

		}
		

	
	}

	/// <summary>
	/// Each object tweens to the other's position as read at call time. Because each swap ends
	/// before the next one begins, chained swaps start from the latest positions.
	/// </summary>
	void changeTwoMaozi(GameObject obj01,GameObject obj02)
	{
		Vector3 p1 = obj01.transform.position;
		Vector3 p2 = obj02.transform.position;

		obj01.transform.DOMove (p2, changetime-0.1f).SetEase (Ease.InOutSine);
		obj02.transform.DOMove (p1, changetime-0.1f).SetEase (Ease.InOutSine);

	}


	/// <summary>
	/// Six swaps run at 0.36s spacing in this order: 01↔02, 01↔03, 02↔01, 02↔03, 03↔01, 03↔02. The
	/// closing callback fires 0.016s after the sixth swap starts, at 2.176s.
	/// </summary>
	void randomChange(){
		

		DOTween.Sequence ()
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi01,m_maozi02);
		})
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi01,m_maozi03);
		})
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi02,m_maozi01);
		})
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi02,m_maozi03);
		})
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi03,m_maozi01);
		})
			.AppendInterval (changetime)
			.AppendCallback (delegate() {
			changeTwoMaozi(m_maozi03,m_maozi02);
		})
			.AppendInterval (0.016f)
			.AppendCallback (delegate() {

			
			// Instantly exchanges the positions of m_maozi00 and m_maozi01, then releases the lock
			// so the hats can be clicked.
			Vector3 p1 = m_maozi00.transform.position;
			Vector3 p2 = m_maozi01.transform.position;
			
			m_maozi00.transform.position = p2;
			m_maozi01.transform.position = p1;


			GetComponent<DaysController> ().GameUnLock ();
		})
			.Play ();
	}
}
