/*
 * Runs one puzzle level in which the player drags inventory items onto scene objects and clicks
 * the cat. It subscribes to notifications at start. Every drop goes through onDragEventHandle:
 * placing the white-cat item on OBJdashu and the pillow item on OBJempty each set a readiness
 * flag. Dropping the heart on the cat then starts a timed sequence that ends in GameClear if the
 * pillow is placed, or GameLose(28,1) if not. Clicking the cat always ends in GameLose(28,2), and
 * scene changes switch the right button on or off.
 */
using UnityEngine;
using DG.Tweening;

public class Day28Controller : MonoBehaviour
{
  public GameObject m_OimageitemPackageController;
  public GameObject m_OActorGirl;
	 public GameObject m_ODashu;
	 public GameObject m_OCat;
	 public GameObject m_gameCamera;
	 public GameObject m_guizi;
	 /// <summary>
	 /// Set only by a successful white-cat drop; dropping the heart on the cat does nothing unless
	 /// this is true.
	 /// </summary>
	 public bool isBaiMaoReady;
	 /// <summary>
	 /// Set by the pillow drop; it is read 3.05 s and 4.05 s after the heart drop to choose between
	 /// the fail animation with a loss and a clear.
	 /// </summary>
	 public bool isZhenTouReady;
   // Use this for initialization
   void Start()
   {
     // Each name passed to AddObserver matches a handler method in this class.
     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"CatClicked");
     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"onDragEventHandle");
     NotificationCenter.DefaultCenter ().AddObserver 
     (this,"MaoziClicked");
		      NotificationCenter.DefaultCenter ().AddObserver 
     (this,"SceneChange");
	 
	     // The right button starts disabled, the same as in the middle-scene branch of
	     // SceneChange.
	     this.GetComponent<DaysController>().setRightBtnDisable();
		         NotificationCenter.DefaultCenter ().AddObserver 
     (this,"onOBJGuiziClicked");
		 
		 
   }
		   /// <summary>
		   /// Only logs; a cupboard click has no effect on this level's state.
		   /// </summary>
		   private void onOBJGuiziClicked(Notification note)
		   {
		    	     Debug.Log("onOBJGuiziClicked");
		   
		   
		   }
		    private void SceneChange(Notification note)
    {

        Debug.Log("SceneChange");
        // The sender must have a gameCameraController, whose scene state decides the button. The
        // right scene leaves the button as it was, the middle scene disables it and the left scene
        // enables it.
        if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.rightScene)
        {
            Debug.Log("rightScene"); 
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.middleScene)
        {
            Debug.Log("middleScene");   
            
           this.GetComponent<DaysController>().setRightBtnDisable();
        }
        else if (note.sender.GetComponent<gameCameraController>().m_sceneState == gameCameraController.SceneState.leftScene)
        {
            Debug.Log("leftScene"); 
						   this.GetComponent<DaysController>().setRightBtnEnable();
     
        }

    }
   // Update is called once per frame
   void Update()
   {
   
   
   }
   private void onDragEventHandle(Notification note)
   {
			        GameObject selfOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().selfOBJ;
			    GameObject otherOBJ = note.sender.gameObject.GetComponent<OBJColliderEventHandle>().otherOBJ;

				   Debug.Log(" the image is :" +selfOBJ.name);
				   Debug.Log(" the obj is :" +otherOBJ.name);
				   // Only the part of the item name before the first underscore is compared, so
				   // "Imageitem49baimao_3" still matches. A name without an underscore is compared
				   // whole.
				   if (selfOBJ.name.Split('_')[0] == "Imageitem49baimao" && otherOBJ.name == "OBJdashu")
				   {
						     // The item snaps to a fixed spot and plays its "baimao" animation.
						     // Its collider is turned off so it cannot be dragged again.
						     selfOBJ.transform.position = new Vector3(-1.865135f,-1.595942f,0);
						     selfOBJ.GetComponent<tk2dSpriteAnimator>().Play("baimao");
							m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
							 selfOBJ.GetComponent<BoxCollider>().enabled = false;
						     isBaiMaoReady = true;
				   
				   
				   }
				       else if (selfOBJ.name.Split('_')[0] == "Imageitem05Zhentou02" && otherOBJ.name == "OBJempty")
				   {
						    selfOBJ.transform.position = new Vector3(1.536345f,-2.392309f,0);
						         // Turning off both colliders keeps the pillow from being moved
						         // and the empty slot from taking another drop.
						         otherOBJ.GetComponent<BoxCollider>().enabled = false;
							 selfOBJ.GetComponent<BoxCollider>().enabled = false;
						     isZhenTouReady = true;
				   
				   
				   }
				     else if (selfOBJ.name.Split('_')[0] == "Imageitem47aixin" && otherOBJ.name == "OBJCat")
				   {
						  // If the white cat is not placed yet, the heart is not used up and goes
						  // to the else branch below, where onClicked is posted for it.
						  if (isBaiMaoReady)
						  {
						  // The game is locked and the cat's collider turned off, so no further
						  // drag or click can start during the outcome.
						  this.GetComponent<DaysController>().GameLock();
						    m_OCat.GetComponent<BoxCollider>().enabled = false;
						         Destroy(selfOBJ);
								 					m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
						      m_OCat.transform.GetChild(0).gameObject.SetActive(true);
						  // A loop count of -1 with Yoyo makes the cat's first child pulse between
						  // its current scale and 1.5 every 0.15 s, with no end.
						  m_OCat.transform.GetChild(0).transform.DOScale(new Vector3(1.5f,1.5f,1f), 0.15f).SetLoops(-1, LoopType.Yoyo);
						    
							  // Timeline after the drop: at 2.05 s the cat swaps children and
							  // jumps down over 1 s. At 3.05 s it plays the fail animation if the
							  // pillow is missing. At 4.05 s the level is lost or cleared.
							  DOTween.Sequence ()
	               .AppendInterval (2.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
								   					    m_OCat.transform.GetChild(0).gameObject.SetActive(false);
														  m_OCat.transform.GetChild(1).gameObject.SetActive(true);
														m_OCat.GetComponent<OBJCatController>().catJumpDownGuizi();
								                  	m_OCat.transform.DOLocalMove(new Vector3(1.554817f,-2.069276f,0), 1).SetEase(Ease.OutSine);
	                                                   })
                      	            .AppendInterval (1f)
                          	           .AppendCallback (()=>
 	                                                     	  		 { 
													
														 // The pillow flag is read again here, so it must
														 // already be set by 3.05 s for the fail animation to
														 // be skipped.
														 if ( !isZhenTouReady)
														{
  												  m_OCat.transform.GetChild(1).gameObject.SetActive(false);
													m_OCat.GetComponent<OBJCatController>().catFailGuizi();
														
														
														} 
														   
	                                                   })
							.AppendInterval (1f)
                          	           .AppendCallback (()=>
 	                                                     	  		 { 
													
														 // The same flag picks the result: false gives loss
														 // code 28-1 and true gives GameClear.
														 if ( !isZhenTouReady)
														{
															 Debug.Log("gamelose 28-1");
													GameManager.instance.GameLose (28,1);
														
														
														} 
													 else if ( isZhenTouReady)
													 {
														 	GameManager.instance.GameClear();
													 
													 
													 }
														
	                                                   })
	                                ;
						  
						  }
						  else
						  {
						   // The drop failed, so after 0.05 s an onClicked notification is posted
						   // with the dragged item's RectTransform as sender.
						   DOTween.Sequence ()
	               .AppendInterval (0.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent<RectTransform> (), "onClicked");                                          
	                                                   })
	                         ;
						  }
				   
				   
				   }
				   
				   else
				   {
				            // Any other pair of item and target is treated like the failed heart
				            // drop: onClicked is posted for the item after 0.05 s.
				            DOTween.Sequence ()
	               .AppendInterval (0.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            NotificationCenter.DefaultCenter ().PostNotification (selfOBJ.gameObject.GetComponent<RectTransform> (), "onClicked");                                          
	                                                   })
	                ;
				   }
   }
   /// <summary>
   /// Clicking the cat always loses. The game is locked first and is never unlocked here.
   /// </summary>
   private void CatClicked(Notification note)
   {
			this.GetComponent<DaysController>().GameLock();
			  m_OCat.GetComponent<OBJCatController>().catStayedOnGuizi();
	
			
			// Timeline: at 0.05 s the girl walks for 1 s. At 1.10 s she is scaled to 1.1 and plays
			// "girlzzjump". At 1.35 s she jumps for 2 s. At 3.60 s the level is lost with code
			// 28-2.
			DOTween.Sequence ()
	               .AppendInterval (0.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            m_OActorGirl.transform.DOLocalMove(new Vector3(1.57f,0.83f,0),1);
	
	                                                   })
				.AppendInterval (1.05f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            m_OActorGirl.transform.localScale = new Vector3(1.1f,1.1f,1f);
															m_OActorGirl.GetComponent<tk2dSpriteAnimator>().Play("girlzzjump");
	                                                   })
				.AppendInterval (0.25f)
		              .AppendCallback (()=>
	                                                     	  		 { 
	                                                            // DOJump moves to the target with a jump height of
	                                                            // 2.5 and 3 jumps over 2 s, without snapping to
	                                                            // whole numbers.
	                                                            m_OActorGirl.transform.DOJump(new Vector3(1.57f,1.2f,0),2.5f,3,2f,false);
	                                                   })
				.AppendInterval (2.25f)
		              .AppendCallback (()=>
	                                                     	  		 { 
																		 	Debug.Log("gamelose 28-2");
											  							 GameManager.instance.GameLose (28,2);
	                                                   })
	
	;
						  
			
   
   }
}
