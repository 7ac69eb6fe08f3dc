/*
 * Handles one puzzle scene through NotificationCenter events subscribed to in Start. Drop events
 * pair a dragged item, matched by its name before the first underscore, with a target name. Each
 * matched pair destroys the item and changes scene objects: it shows the unlabeled sign, asks the
 * sign to show its label, or sweeps and turns the floor. A cat click then chooses the ending from
 * the sign's mNoticeState: label_showed leads to GameLose(22, 1), and anything else leads to
 * GameClear.
 */
using UnityEngine;
using DG.Tweening;

public class Day22Controller : MonoBehaviour {

	public GameObject m_OimageitemPackageController;
	public GameObject m_OActorGirl;
	public GameObject m_ODashu;
	public GameObject m_OCat;
	public GameObject m_gameCamera;
	public GameObject m_Boxkey;
	public GameObject m_Locker;
	public GameObject m_maoxiangzi;
	public GameObject m_guizi;
	public GameObject m_OXiaoxindihuaNolabel;
	public GameObject m_OBJempty;
	public GameObject m_ODiBan;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter ().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "MaoziClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onOBJGuiziClicked");
		// The unlabeled sign stays hidden until Imageitem35xiaoxindihua is dropped on OBJempty.
		m_OXiaoxindihuaNolabel.SetActive (false);

	}
	void SceneChange(Notification note)
	{
		Debug.Log ("SceneChange");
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
		GameObject Obj01 = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().selfOBJ;
		GameObject Obj02 = note.sender.gameObject.GetComponent<OBJColliderEventHandle> ().otherOBJ;
		Debug.Log (" the image is :" + Obj01.name);
		Debug.Log (" the obj is :" + Obj02.name);

		if (Obj01.name.Split ('_') [0] == "Imageitem35xiaoxindihua" && Obj02.name == "OBJempty") {
			Destroy (Obj01);
			m_OXiaoxindihuaNolabel.SetActive(true);
			// This handler calls GameUnLock 0.1 s after the sign appears, with no GameLock before
			// it.
			DOTween.Sequence ().AppendInterval (0.1F).AppendCallback (()=>{
				GetComponent<DaysController>().GameUnLock();
			}).Play ();
		}

		else if (Obj01.name.Split ('_') [0] == "Imageitem37xiaoren" && Obj02.name == "OBJXiaoxindihuaNolabel") {
			Destroy (Obj01);
			// This sets up the lose path. CatClicked checks the sign's mNoticeState for
			// label_showed.
			m_OXiaoxindihuaNolabel.GetComponent<OBJxiaoxindihuaController>().playShowLabel();
		}

		else if (Obj01.name.Split ('_') [0] == "Imageitem13Saozhou" && Obj02.name == "OBJempty") {
			// With its collider off, the item cannot raise further drop events while it moves.
			Obj01.GetComponent<BoxCollider> ().enabled = false;
			Obj01.transform.localPosition = new Vector3 (-11.54449F, 0.3529075F, 2F);
			// Three 1 s Yoyo loops move the item out to x = -18, back, and out again. The floor
			// turn therefore starts about 3 s after the drop, with the item at x = -18.
			Obj01.transform.DOLocalMove (new Vector3 (-18F, 0.3529075F, 2F), 1F).SetEase (Ease.InOutSine).SetLoops(3,LoopType.Yoyo).OnComplete (() => {
				Destroy(Obj01);
				m_ODiBan.GetComponent<OBJDiBanController>().starTurn();
			});
		}
		else {
			// For any pair not matched above, the item's RectTransform is reposted as "onClicked"
			// after 0.05 s.
			DOTween.Sequence()
				.AppendInterval(0.05f)
				.AppendCallback(() => {
					NotificationCenter.DefaultCenter ().PostNotification (Obj01.gameObject.GetComponent<RectTransform> (), "onClicked");
				})
				.Play();
		}

	}
	void CatClicked(Notification note)
	{
		// Each click raises the cat by another 0.2 units before it sits.
		m_OCat.transform.position += new Vector3 (0, 0.2F, 0);
		m_OCat.GetComponent<OBJCatController>().catsitdown();

		// Both branches lock input, and neither unlocks it. On this branch the girl walks for 2 s
		// and slides for 1 s, and GameLose(22, 1) fires about 3.01 s after the click.
		if (m_OXiaoxindihuaNolabel.GetComponent<OBJxiaoxindihuaController>().mNoticeState == OBJxiaoxindihuaController.XiaoxindihuaState.label_showed) {
			GetComponent<DaysController> ().GameLock ();
            
			DOTween.Sequence ()
				.AppendInterval (0.01f)
				.AppendCallback (() => {
					m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzwalk");
					m_OActorGirl.transform.DOLocalMove (new Vector3 (-15.43184F, -0.727085F, 0), 2F).SetEase(Ease.InSine);
				})
				.AppendInterval (2f)
				.AppendCallback (() => {
					m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzHuadao");
					m_OActorGirl.transform.DOLocalMove (new Vector3 (-12.12357F, -0.0258579F, 0), 1F).SetEase(Ease.OutSine);
				})
				.AppendInterval (1f)
				.AppendCallback (() => {
                    Debug.Log("gamelose 22-1");
					GameManager.instance.GameLose (22, 1);
				}
				)
				.Play ();
			
		} else {
			// When the label has not been shown, the girl walks linearly for 4 s. She is then
			// scaled to 0.8 and plays the win animation, and GameClear fires about 5.01 s after
			// the click.
			GetComponent<DaysController> ().GameLock ();
			DOTween.Sequence ()
				.AppendInterval (0.01f)
				.AppendCallback (() => {
					m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzwalk");
					m_OActorGirl.transform.DOLocalMove (new Vector3 (-12.33505F, 1.91809F, 0), 4F).SetEase (Ease.Linear);
				})
				.AppendInterval (4f)
				.AppendCallback (() => {
					m_OActorGirl.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
					m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzWinGame");
                })
				.AppendInterval (1f)
				.AppendCallback (() => {
					GameManager.instance.GameClear ();
				}
				)
				.Play ();
		}
	}
}
