/*
 * Runs a level in which the player drops three paper balls onto OBJempty, and the lion (m_shizi)
 * kicks each one away. m_zhituan tracks how many balls have been placed. After the third kick, the
 * lion stops taking clicks and the cat appears, and clicking the cat wins. Either clicking the
 * lion or dropping the feather toy on it loses the level. Both loss paths unsubscribe
 * shiziClicked, so only one loss can start.
 */
using UnityEngine;
using DG.Tweening;

public class Day14Controller : MonoBehaviour {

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
	public GameObject  m_kaiguan;
	public GameObject m_shizi;
	

	/// <summary>
	/// The values count placed paper balls, from zhituan00 (none) to zhituan03 (all three).
	/// </summary>
	private enum LevelState{
		zhituan00,
		zhituan01,
		zhituan02,
		zhituan03
	}

	private bool isLiefengReady;
	private bool isReadyToWin;
	private bool isCatReady;
	private LevelState m_zhituan;

	// Use this for initialization
	void Start () {

		NotificationCenter.DefaultCenter().AddObserver(this, "CatClicked");
		NotificationCenter.DefaultCenter ().AddObserver (this, "onDragEventHandle");
		NotificationCenter.DefaultCenter ().AddObserver (this, "SceneChange");
		NotificationCenter.DefaultCenter ().AddObserver (this, "shiziClicked");
		

		m_zhituan = LevelState.zhituan00;
	}



	//场景切换
	void SceneChange(Notification note){
		
		Debug.Log ("SceneChange");
		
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
		
		// Because && binds tighter than ||, any of the three ball prefixes dropped on OBJempty
		// enters this branch.
		if(obj01.name.Split('_')[0] == "Imageitem11Zhituan" && obj02.name == "OBJempty" ||
		   obj01.name.Split('_')[0] == "Imageitem11Zhituan02" && obj02.name == "OBJempty" ||
		   obj01.name.Split('_')[0] == "Imageitem11Zhituan03" && obj02.name == "OBJempty"){
			Debug.Log("要3个纸团，将狮子勾引出屏幕");
			// Disabling the collider stops the placed ball from being dragged again.
			obj01.GetComponent<BoxCollider>().enabled = false;

			if(m_zhituan == LevelState.zhituan00){
				Debug.Log("没有纸团，放第一个纸团");
				m_zhituan = LevelState.zhituan01;

				// The first ball is set at x ≈ -1.55. The lion walks to x = 1.8 in 0.25s, and
				// after a 0.2s delay the ball flies toward (-30, 10). The lion returns to idle
				// 1.25s after the drop.
				obj01.transform.localPosition = new Vector3(-1.545108f,-3.746502f,0);
				obj01.transform.DORotate (new Vector3 (0, 0, 45), 0.5f);

				DOTween.Sequence ()
					.AppendInterval (0.25f)
					.AppendCallback (delegate() {
					m_shizi.GetComponent<OBJshiziController>().Play_shizi_walk();
					m_shizi.transform.DOMove (new Vector3(1.8f,-3.23645f,0), 0.25f).OnComplete(delegate() {
						m_shizi.GetComponent<OBJshiziController>().Play_shizi_walkhit();
						obj01.transform.DOMove (new Vector3(-30f,10,0), 1f).SetDelay (0.2f).SetEase (Ease.InOutSine);
						obj01.transform.DORotate (new Vector3 (0, 0, 90), 1f);
					});
				})
					.AppendInterval (1)
					.AppendCallback (delegate() {
					m_shizi.GetComponent<OBJshiziController>().Play_shizi_idle();
				})
					.Play ();
			}else if(m_zhituan == LevelState.zhituan01){
				Debug.Log("没有纸团，放第二个纸团");
				m_zhituan = LevelState.zhituan02;
				// The second ball is placed at x = -4.68, and the lion walks to x = -1.5.
				obj01.transform.localPosition = new Vector3(-4.68f,-3.746502f,0);
				obj01.transform.DORotate (new Vector3 (0, 0, 45), 0.5f);

				DOTween.Sequence ()
					.AppendInterval (0.25f)
					.AppendCallback (delegate() {
					m_shizi.GetComponent<OBJshiziController>().Play_shizi_walk();
					m_shizi.transform.DOMove (new Vector3(-1.5f,-3.23645f,0), 0.25f).OnComplete(delegate() {
						m_shizi.GetComponent<OBJshiziController>().Play_shizi_walkhit();
						obj01.transform.DOMove (new Vector3(-30f,10,0), 1f).SetDelay (0.2f).SetEase (Ease.InOutSine);
						obj01.transform.DORotate (new Vector3 (0, 0, 90), 1f);
					});
				})
					.AppendInterval (1)
					.AppendCallback (delegate() {
					m_shizi.GetComponent<OBJshiziController>().Play_shizi_idle();
				})
					.Play ();
			}else if(m_zhituan == LevelState.zhituan02){
				// The third ball is accepted only when dropped left of world x = -7. Otherwise the
				// item is sent "onClicked" after 0.05s, and the state stays zhituan02.
				if(obj01.transform.position.x >= -7f){
					DOTween.Sequence()
						.AppendInterval (0.05f)
						.AppendCallback(delegate() {
							NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
						})
						.Play ();
				}else{
					Debug.Log("没有纸团，放第三个纸团");
					m_zhituan = LevelState.zhituan03;
					obj01.transform.localPosition = new Vector3(-12.5f,-3.746502f,0);
					obj01.transform.DORotate (new Vector3 (0, 0, 45), 0.5f);
					
					// Disabling the lion's collider stops a click on it from reaching
					// shiziClicked's loss.
					m_shizi.GetComponent<BoxCollider>().enabled = false;
					
					DOTween.Sequence ()
						.AppendInterval (0.25f)
						.AppendCallback (delegate() {
						m_shizi.GetComponent<OBJshiziController>().Play_shizi_walk();
						m_shizi.transform.DOMove (new Vector3(-9.2f,-3.23645f,0), 0.25f).OnComplete(delegate() {
							m_shizi.GetComponent<OBJshiziController>().Play_shizi_walkhit();
							obj01.transform.DOMove (new Vector3(-30f,2,0), 1f).SetDelay (0.2f).SetEase (Ease.InOutSine);
							obj01.transform.DORotate (new Vector3 (0, 0, 90), 1f);
						});
					})
						.AppendInterval (1)
						.AppendCallback (delegate() {
						m_shizi.GetComponent<OBJshiziController>().Play_shizi_idle();
						// After the third kick the cat appears, which makes CatClicked's win
						// reachable.
						catReady();
					})
						.Play ();

				}
			}
		}else if(obj01.name.Split('_')[0] == "Imageitem07doumaobang" && obj02.name == "OBJshizi"){
			// The toy is destroyed and shiziClicked is unsubscribed, so a click cannot start the
			// second loss. The loss posts 0.01 + 1 + 0.5 + 2.5 ≈ 4s later.
			Destroy(obj01);
			NotificationCenter.DefaultCenter().RemoveObserver(this, "shiziClicked");
			GetComponent<DaysController> ().GameLock ();

			DOTween.Sequence ()
				.AppendInterval (0.01f)
				.AppendCallback (delegate() {
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
				m_OActorGirl.transform.DOLocalMove(new Vector3(-2.1f,-4.112627f,0),1f);
			})
			.AppendInterval (1)
			.AppendCallback (delegate() {
				m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDouMaoBang");
				m_OActorGirl.transform.DOLocalMove(new Vector3(-1.873549f,-4.112627f,0),0.25f);
				m_OActorGirl.transform.localScale = new Vector3(1,1,1);
			})
			.AppendInterval (0.5f)
			.AppendCallback (delegate() {
				obj02.GetComponent<OBJshiziController>().Play_shizi_idle_angry();
				DOTween.Sequence ()
					.AppendInterval (2.5f)
						.AppendCallback (delegate() {
					Debug.Log("gamelose 14-1");
					GameManager.instance.GameLose (14,1);
				})
					.Play ();
			})
				.Play ();

		}else{
			DOTween.Sequence()
				.AppendInterval (0.05f)
				.AppendCallback(delegate() {
				NotificationCenter.DefaultCenter().PostNotification(obj01.gameObject.GetComponent<RectTransform>(), "onClicked");
			})
				.Play ();
		}
	}

	void catReady(){
		// Places the cat at the world origin and starts its play01 animation.
		m_OCat.transform.position = new Vector3(0f, 0f);
		m_OCat.GetComponent<OBJCatController>().play01 ();
	}
	
	
	void CatClicked(Notification note){
		
		// Returns while the girl plays either animation this method starts, so repeated clicks
		// don't restart the win. The toy-loss path also plays girlDuanZheMaoLiang, so it blocks
		// this handler too.
		if(m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDuanZheMaoLiang")
		   || m_OActorGirl.GetComponent<tk2dSpriteAnimator>().IsPlaying("girlDun")){
			return;
		}
		
		GetComponent<DaysController> ().GameLock ();
		
		DOTween.Sequence ()
		.AppendInterval (0.1f)
		.AppendCallback (delegate() {
			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDuanZheMaoLiang");
			m_OActorGirl.transform.DOLocalMove(new Vector3(-0.9f,0.6f,0),3);
		})
		.AppendInterval (3)
		.AppendCallback (delegate() {
			m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlDun");
			m_OActorGirl.transform.DOLocalMove(new Vector3(-0.7f,0.7f,0),0.25f);
		})
		.AppendInterval (1)
		.AppendCallback (delegate() {
			
			// The win fires 0.1 + 3 + 1 = 4.1s after the click.
			GameManager.instance.GameClear ();
			
		})
		.Play ();
	}

	void shiziClicked(Notification note){
		
		Debug.Log ("shiziClicked");
		
		note.sender.GetComponent<OBJshiziController> ().Play_shizi_idle_angry ();

		// Unsubscribing here lets one click trigger only one loss.
		NotificationCenter.DefaultCenter().RemoveObserver(this, "shiziClicked");
		GetComponent<DaysController> ().GameLock ();

		DOTween.Sequence ()
			.AppendInterval (2.5f)
				.AppendCallback (delegate() {
			Debug.Log("gamelose 14-2");
			GameManager.instance.GameLose (14,2);
		})
			.Play ();

	}

}
