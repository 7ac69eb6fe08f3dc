/*
 * Runs one puzzle scene built around the dog, driven by notifications instead of per-frame
 * polling. Start registers for three notifications and disables both day navigation buttons.
 * onDragEventHandle decides what happens when an inventory item is dropped on a scene object. It
 * matches the item's name prefix and the target's name, locks input and plays a timed DOTween
 * sequence. Depending on the item, that sequence ends in GameLose with a numbered ending,
 * GameClear, or an unlock that lets play continue. Any other drop is handed back as an "onClicked"
 * notification.
 */
using UnityEngine;
using DG.Tweening;


public class Day15Controller : MonoBehaviour {
	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_Odog;
	public GameObject m_footprint;
	public GameObject m_Oclock;
	public GameObject m_Oweibolu;
	public GameObject m_gameCamera;
	public GameObject m_fadianji;
	public GameObject m_uiShoudiantongMengban;
	public GameObject m_kaiguan;
	public GameObject m_shizi;
	public GameObject m_maomao;
	private bool isLiefengReady;
	private bool isReadyToWin;
	private bool isCatReady;
	private bool isZhenTouReady;


	// Use this for initialization
	void Start () {
		// The registered names match the handler methods DogClicked, onDragEventHandle and
		// SceneChange below.
		NotificationCenter.DefaultCenter ().AddObserver (this, "DogClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		// Both buttons are disabled here, and SceneChange in this class only logs, so nothing
		// shown re-enables them.
		GetComponent<DaysController> ().setLeftBtnDisable ();
		GetComponent<DaysController> ().setRightBtnDisable ();
	}

	void SceneChange(Notification note){
		Debug.Log ("SceneChange");
		// The sender must carry a gameCameraController, otherwise GetComponent yields null and the
		// field access throws.
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");

		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log ("middleScene");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void onDragEventHandle(Notification note){
		// selfOBJ is the dragged item and otherOBJ is the object it was dropped on; the sender
		// must have an OBJColliderEventHandle.
		var image = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		var obj = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :"+ image.name);
		Debug.Log (" the obj is :"+ obj.name);
		// Only the part before the first underscore is compared, so "Imageitem22gutou_1" matches;
		// a name with no underscore is compared whole. The target must be named exactly "OBJdog".
		if (image.name.Split('_')[0] == "Imageitem22gutou"&& obj.name == "OBJdog") {
			// localPosition is set while the item is still under its old parent, and assigning
			// transform.parent keeps the world position, so swapping these two lines would change
			// where the item lands on the dog.
			image.transform.localPosition = new Vector3 (0.37f,-2.85f,0f);
			image.transform.parent = obj.gameObject.transform;
			image.GetComponent<tk2dSprite> ().SortingOrder = 5;
			// This branch never calls GameUnLock; input stays locked until GameLose takes over.
			GetComponent<DaysController>().GameLock();
			// Timeline: at 1s the dog flips and eats, at 2s it starts a 5s move to x=-24.87, and
			// at 3.5s GameLose(15,1) fires while that move is still running.
			DOTween.Sequence ()
				.AppendInterval(1f)
				.AppendCallback (()=>{
					image.transform.localScale = new Vector3(-1,1,1);
					image.transform.localPosition = new Vector3 (1.69f,-0.4046369f,2f);
					obj.transform.localScale = new Vector3(-1,1,1);
					obj.GetComponent<OBJDogController>().dogeat();

				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					image.transform.localPosition = new Vector3 (1.86f,0.54f,2f);
					// DOMove targets a world position; the false argument turns off snapping to
					// whole units.
					obj.transform.DOMove(new Vector3(-24.87f,-2.445363f,2),5f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
				})
				.AppendInterval(1.5f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 15-1");
					GameManager.instance.GameLose(15,1);
				})
				.Play();
		} else if(image.name.Split('_')[0] == "Imageitem21bra"&& obj.name == "OBJdog"){
			image.transform.localPosition = new Vector3 (0.37f,-3.51f,0f);
			image.transform.parent = obj.gameObject.transform;
			image.GetComponent<tk2dSprite> ().SortingOrder = 5;
			GetComponent<DaysController>().GameLock();
			// Timeline: eat at 1s, walk out at 2s, turn back at 4s, sit at 7.1s (0.1s after the 3s
			// return ends), lose with ending 15-2 at 9.1s.
			DOTween.Sequence ()
				.AppendInterval(1f)
				.AppendCallback (()=>{
					image.transform.localScale = new Vector3(-1,1,1);
					image.transform.localPosition = new Vector3 (1.69f,-0.4046369f,2f);
					obj.transform.localScale = new Vector3(-1,1,1);
					obj.GetComponent<OBJDogController>().dogeat();

				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					image.transform.localPosition = new Vector3 (1.86f,0.54f,2f);
					obj.transform.DOMove(new Vector3(-12f,-2.445363f,2),2f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
				})
				.AppendInterval(2f)
				.AppendCallback(()=>{
					// The item is a child of the dog, so destroying it leaves the dog untouched.
					Destroy(image);
					obj.transform.localScale = new Vector3(1,1,1);
					obj.transform.DOMove(new Vector3(1.730031f,-2.445363f,2),3f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
					// Transform.Find with a plain name searches only direct children; if OBJdashu
					// is missing, the null result throws here.
					obj.transform.Find("OBJdashu").gameObject.SetActive(true);
				})
				.AppendInterval(3.1f)
				.AppendCallback(()=>{
					obj.GetComponent<OBJDogController>().dogsit();
					// The dog is snapped to a fixed local position after the move, so its resting
					// place comes from this line, not from the DOMove target.
					obj.transform.localPosition = new Vector3 (2.23643f,-2.445363f,2f);
					obj.transform.localScale = new Vector3(1,1,1);	
					// OBJdashu is still a child of the dog but is moved in world space, so it
					// leaves while the dog stays seated.
					obj.transform.Find("OBJdashu").DOMove(new Vector3(-12f,-2.445363f,2),3f,false);
					obj.transform.Find("OBJdashu").gameObject.GetComponent<OBJdashuController>().dashuRun();
				})
				.AppendInterval(2f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 15-2");
					GameManager.instance.GameLose(15,2);
				})
				.Play();
		}else if(image.name.Split('_')[0] == "Imageitem23xianglian"&& obj.name == "OBJdog"){
			image.transform.localPosition = new Vector3 (0.37f,-3.51f,0f);
			image.transform.parent = obj.gameObject.transform;
			image.GetComponent<tk2dSprite> ().SortingOrder = 5;
			GetComponent<DaysController>().GameLock();
			// Timeline: same opening as above, then at 4s the dog runs right and m_shizi walks in;
			// lose with ending 15-3 at 8.5s.
			DOTween.Sequence ()
				.AppendInterval(1f)
				.AppendCallback (()=>{
					image.transform.localScale = new Vector3(-1,1,1);
					image.transform.localPosition = new Vector3 (1.69f,-0.4046369f,2f);
					obj.transform.localScale = new Vector3(-1,1,1);
					obj.GetComponent<OBJDogController>().dogeat();

				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					image.transform.localPosition = new Vector3 (1.86f,0.54f,2f);
					obj.transform.DOMove(new Vector3(-12f,-2.445363f,2),2f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
				})
				.AppendInterval(2f)
				.AppendCallback(()=>{
					Destroy(image);
					obj.transform.localScale = new Vector3(1,1,1);
					obj.transform.DOMove(new Vector3(12f,-1.5f,2),1.5f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
					// SetDelay applies to this same tween, so m_shizi starts at 4.5s, arrives at
					// 6.5s, and then its angry walk plays, 2s before the loss.
					m_shizi.transform.DOMove(new Vector3(0f,-0.6f,2),2f,false).OnComplete(()=>{m_shizi.GetComponent<OBJshiziController>().Play_shizi_walk_angry();
					}).SetDelay(0.5f);
				})
				.AppendInterval(4.5f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 15-3");
					GameManager.instance.GameLose(15,3);
				})
				.Play();
		}else if(image.name.Split('_')[0] == "Imageitem26mianhua"&& obj.name == "OBJdog"){
			// Unlike the losing branches, this one sets no SortingOrder and ends with GameUnLock
			// instead of ending the game.
			image.transform.localPosition = new Vector3 (0.37f,-3.51f,0f);
			image.transform.parent = obj.gameObject.transform;
			GetComponent<DaysController>().GameLock();
			DOTween.Sequence ()
				.AppendInterval(1f)
				.AppendCallback (()=>{
					image.transform.localScale = new Vector3(-1,1,1);
					image.transform.localPosition = new Vector3 (1.69f,-0.4046369f,2f);
					obj.transform.localScale = new Vector3(-1,1,1);
					obj.GetComponent<OBJDogController>().dogeat();
				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					image.transform.localPosition = new Vector3 (1.86f,0.54f,2f);
					obj.transform.DOMove(new Vector3(-12f,-2.445363f,2),2f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
				})
				.AppendInterval(2f)
				.AppendCallback(()=>{
					Destroy(image);
					obj.transform.localScale = new Vector3(1,1,1);
					obj.transform.DOMove(new Vector3(0.8225144f,-2.445363f,2),3f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
					obj.transform.Find("Imageitem05Zhentou02").gameObject.SetActive(true);
				})
				.AppendInterval(3.1f)
				.AppendCallback(()=>{
					obj.GetComponent<OBJDogController>().dogsit();
					obj.transform.localPosition = new Vector3 (2.23643f,-2.445363f,0f);
					obj.transform.localScale = new Vector3(1,1,1);	
					// The child object is positioned first and then reparented to this controller;
					// because its world position is kept, it stays where the dog left it when the
					// dog moves again.
					obj.transform.Find("Imageitem05Zhentou02").localPosition = new Vector3 (-2.38f,-1.05f,-0.08f);
					isZhenTouReady = true;
					obj.transform.Find("Imageitem05Zhentou02").transform.parent = this.transform;
					m_maomao.gameObject.SetActive (true);
					// Unlocking here returns control to the player at 7.1s, with m_maomao now
					// active.
					GetComponent<DaysController>().GameUnLock();
				})
				.Play();
		}else if(image.name.Split('_')[0] == "Imageitem24maomao"&& obj.name == "OBJdog"){
			image.transform.localPosition = new Vector3 (0.37f,-3.51f,0f);
			image.transform.parent = obj.gameObject.transform;
			GetComponent<DaysController>().GameLock();
			// Timeline: eat at 1s, walk out at 2s, return with OBJCat active at 4s, sit and seat
			// the cat at 7.1s, GameClear at 8.1s.
			DOTween.Sequence ()
				.AppendInterval(1f)
				.AppendCallback (()=>{
					image.transform.localScale = new Vector3(-1,1,1);
					image.transform.localPosition = new Vector3 (1.69f,-0.4046369f,2f);
					obj.transform.localScale = new Vector3(-1,1,1);
					obj.GetComponent<OBJDogController>().dogeat();
				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					image.transform.localPosition = new Vector3 (1.86f,0.54f,2f);
					obj.transform.DOMove(new Vector3(-12f,-2.445363f,2),2f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
				})
				.AppendInterval(2f)
				.AppendCallback(()=>{
					Destroy(image);
					obj.transform.localScale = new Vector3(1,1,1);
					obj.transform.DOMove(new Vector3(1.730031f,-2.445363f,2),3f,false);
					obj.GetComponent<OBJDogController>().dogwalk();
					obj.transform.Find("OBJCat").gameObject.SetActive(true);
				})
				.AppendInterval(3.1f)
				.AppendCallback(()=>{
					obj.GetComponent<OBJDogController>().dogsit();
					obj.transform.localPosition = new Vector3 (2.23643f,-2.445363f,2f);
					obj.transform.localScale = new Vector3(1,1,1);	
					// The cat is placed at the same local coordinates used for the object in the
					// unlock branch.
					m_OCat.transform.localPosition = new Vector3 (-2.38f,-1.05f,-0.08f);
					m_OCat.GetComponent<OBJCatController>().catsitdown();
				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					GameManager.instance.GameClear();
				})
				.Play();
		}else{
			// No pair matched: there is no lock, and after 0.05s the item is reported as
			// "onClicked" with its RectTransform as the sender, so the item must have one.
			DOTween.Sequence ()
				.AppendInterval(0.05f)
				.AppendCallback (()=>{
					NotificationCenter.DefaultCenter ().PostNotification(image.gameObject.GetComponent<RectTransform>(),"onClicked");
				})
				.Play();
		}
	}
	void catReady(){
		// Puts the cat at the world origin and starts its play01 animation.
		m_OCat.transform.position = new Vector3(0,0,0);
		m_OCat.GetComponent<OBJCatController>().play01();
	}

	void DogClicked(Notification note){
		// Plays the dog's effect every time the notification arrives, whatever state the scene is
		// in.
		m_Odog.GetComponent<OBJDogController> ().effect_DogJiao ();
	}
	void shiziClicked(Notification note){
	}
}
