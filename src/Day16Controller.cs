/*
 * Runs a scene centred on a safe, which is driven by notifications. Start registers six handlers
 * and disables the left button, and SceneChange then turns that button on in the right scene and
 * off in the middle one. Clicking the safe shows m_bombLayer while its isPasswordRight flag is
 * false. BaoxianguiOpen sets that flag, opens the safe and reveals its contents. Dropping one item
 * on the safe flags the bomb layer, a second item ends the game with ending 16-1, and clicking the
 * cat clears the level.
 */
using UnityEngine;
using DG.Tweening;

public class Day16Controller : MonoBehaviour {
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
	public GameObject m_baoxianxiang;
	public GameObject m_bombLayer;
	public GameObject m_policeman;
	private bool isLiefengReady;
	private bool isReadyToWin;
	private bool isCatReady;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "DashuClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "BaoxianguiClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "BaoxianguiOpen");
		// Only the left button is disabled at start.
		GetComponent<DaysController> ().setLeftBtnDisable ();
	}

	void SceneChange(Notification note){
		Debug.Log ("SceneChange");
		if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.rightScene) {
			Debug.Log ("rightScene");
			GetComponent<DaysController> ().setLeftBtnEnable ();
		} else if (note.sender.GetComponent<gameCameraController> ().m_sceneState == gameCameraController.SceneState.middleScene) {
			Debug.Log ("middleScene");
			GetComponent<DaysController> ().setLeftBtnDisable ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void onDragEventHandle(Notification note){
		var image = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		var obj = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :"+ image.name);
		Debug.Log (" the obj is :"+ obj.name);
		// The item name is matched by its prefix before the first underscore; the target must be
		// named exactly "OBJBaoxiangui".
		if (image.name.Split('_')[0] == "Imageitem25tingzhengqi"&& obj.name == "OBJBaoxiangui") {
			Destroy (image);

			// There is no lock or animation here: the item is removed and the bomb layer's flag is
			// set for its own logic to read.
			m_bombLayer.GetComponent<bombLayerController>().isTingzhengqiReady = true;
		}else if(image.name.Split('_')[0] == "Imageitem16Chuizi"&& obj.name == "OBJBaoxiangui"){
			// The safe's BoxCollider is removed first, so later collider hits can no longer find
			// it during the sequence.
			Destroy (obj.GetComponent<BoxCollider>());
			image.transform.position = new Vector3(-1.889669f,-0.69f,2f);
			image.transform.DORotate(new Vector3(0,0,45f),0.5f);
			GetComponent<DaysController> ().GameLock ();
			// Timeline: 0.5s tilt to 45°, a 0.15s swing to -15° at 0.5s, then a 0.5s delayed
			// destroy and the policeman moving in, and GameLose(16,1) at 1.5s.
			DOTween.Sequence ()
				.AppendInterval(0.5f)
				.AppendCallback(()=>{
					image.transform.DORotate(new Vector3(0,0,-15f),0.15f).OnComplete(()=>{
						Destroy (image,0.5f);
						m_policeman.transform.DOMove(new Vector3(2,0,2),0.5f,false);
					});
				})
				.AppendInterval(1f)
				.AppendCallback(()=>{
					Debug.Log("gamelose 16-1");
					GameManager.instance.GameLose(16,1);
				})
				.Play();
		}
		else {
			DOTween.Sequence ()
				.AppendInterval(0.05f)
				.AppendCallback (()=>{
					NotificationCenter.DefaultCenter ().PostNotification(image.gameObject.GetComponent<RectTransform>(),"onClicked");
				})
				.Play();
		}
	}
	void CatClicked(Notification note){
		// Removing the cat's collider stops a second click from starting the sequence again.
		Destroy (m_OCat.GetComponent<BoxCollider> ());
		GetComponent<DaysController> ().GameLock ();
		// Sound and sit happen at 0.1s, and GameClear follows at 2.1s.
		DOTween.Sequence ()
			.AppendInterval(0.1f)
			.AppendCallback (()=>{
				SoundManager.instance.effect_CatHappy();
				m_OCat.GetComponent<OBJCatController> ().catsitdown ();
			})
			.AppendInterval(2f)
			.AppendCallback(()=>{
				GameManager.instance.GameClear();
			})
			.Play();
	}
	void DashuClicked(Notification note){
	}
	void BaoxianguiClicked(Notification note){
		// Once BaoxianguiOpen has set the flag, clicks on the safe no longer show the bomb layer.
		if (m_baoxianxiang.GetComponent<OBJBaoxianguiController> ().isPasswordRight == false) {
			m_bombLayer.gameObject.SetActive (true);
		}
	}
	void BaoxianguiOpen(Notification note){
		// The flag is set before opening, so a click during the 0.25s locked window cannot bring
		// up the bomb layer.
		m_baoxianxiang.GetComponent<OBJBaoxianguiController> ().isPasswordRight = true;
		m_baoxianxiang.GetComponent<OBJBaoxianguiController> ().open();
		GetComponent<DaysController> ().GameLock ();
		DOTween.Sequence ()
			.AppendInterval(0.25f)
			.AppendCallback(()=>{
				m_baoxianxiang.GetComponent<OBJBaoxianguiController> ().ContainedVisable();
				GetComponent<DaysController> ().GameUnLock ();
			})
			.Play();
	}
}
