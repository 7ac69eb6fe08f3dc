/*
 * Cycles each half of a window through a four-step loop (curtain open, glass open, glass close,
 * curtain close), one step per "OBJleftchuanglian" or "OBJrightchuanglian" notification, playing
 * the matching tk2d sprite animation at each step. Only the left half controls the contained item,
 * which is visible and clickable solely in the Open state. Click raycasts are logged but do not
 * advance the loop.
 */
using UnityEngine;

public class OBJwindowController : MonoBehaviour {
	public enum WindowState
	{
		windows_Chuanglian = 0,
		windows_Glass = 1,
		windows_Glass_WillClose = 2,
		windows_Open = 3,
	}
	
	// The sounds to play
	public	AudioSource effect_opengate;
	
	// The layer that the objects are on
	int layerInt;
	
	public GameObject m_LeftChuanglian;
	public GameObject m_LeftBoli;
	public GameObject m_RightChuanglian;
	public GameObject m_RightBoli;
	public GameObject m_containedItem;
	
	/// <summary>
	/// Both states are set to Chuanglian in Start, overriding any value set in the Inspector.
	/// </summary>
	public WindowState mWindowsLeftState;
	public WindowState mWindowsRightState;
	
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"OBJleftchuanglian");
		NotificationCenter.DefaultCenter().AddObserver(this,"OBJrightchuanglian");
		
		layerInt = LayerMask.GetMask("gameActorLayer");
		
		mWindowsLeftState = WindowState.windows_Chuanglian;
		mWindowsRightState = WindowState.windows_Chuanglian;
		// Unlike the hide in the left handler, this line has no null check, so m_containedItem
		// must be assigned.
		m_containedItem.GetComponent<BoxCollider>().enabled = false;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(clickRay,out hit,20,layerInt);
			if (hit.collider&&hit.collider.GetComponent<BoxCollider>()) 
			{
				// Name equality, not object identity, decides a hit, so every same-named instance
				// on the layer reacts.
				if(hit.collider.gameObject.name == gameObject.name)
				{
					hitObjState();
					Debug.DrawLine(clickRay.origin,hit.point,new Color(255,0,0),5);
					Debug.Log(hit.collider.gameObject.name);
				}
			}
		}
	}
	
	void hitObjState()
	{
		
	}
	
	void OBJleftchuanglian(Notification note)
	{
		Debug.Log("OBJleftchuanglian");
		// Hiding runs on every step, so the item is re-shown only by the Glass to Open branch and
		// is gone again on the next notification.
		if(m_containedItem)
		{
			m_containedItem.SetActive(false);
			m_containedItem.GetComponent<BoxCollider>().enabled = false;
		}
		// Four notifications return a side to where it started: Chuanglian, Glass, Open,
		// Glass_WillClose, then Chuanglian again.
		if(mWindowsLeftState == WindowState.windows_Chuanglian)
		{
			playLeftChuanglianOpen();
			mWindowsLeftState = WindowState.windows_Glass;
		}
		else if(mWindowsLeftState == WindowState.windows_Glass)
		{
			playLeftBoliOpen();
			mWindowsLeftState = WindowState.windows_Open;
			if(m_containedItem)
			{
				m_containedItem.SetActive(true);
				m_containedItem.GetComponent<BoxCollider>().enabled = true;
			}
		}
		else if(mWindowsLeftState == WindowState.windows_Open)
		{
			// Closing plays the glass clip without the open suffix, then the curtain clip on the
			// following step.
			playLeftBoli();
			mWindowsLeftState = WindowState.windows_Glass_WillClose;
		}
		else if(mWindowsLeftState == WindowState.windows_Glass_WillClose)
		{
			playLeftChuanglian();
			mWindowsLeftState = WindowState.windows_Chuanglian;
		}
	}
	
	void OBJrightchuanglian(Notification note)
	{
		Debug.Log("OBJrightchuanglian");
		// Mirrors the left loop but never touches the contained item.
		if(mWindowsRightState == WindowState.windows_Chuanglian)
		{
			playRightChuanglianOpen();
			mWindowsRightState = WindowState.windows_Glass;
		}
		else if(mWindowsRightState == WindowState.windows_Glass)
		{
			playRightBoliOpen();
			mWindowsRightState = WindowState.windows_Open;
		}
		else if(mWindowsRightState == WindowState.windows_Open)
		{
			playRightBoli();
			mWindowsRightState = WindowState.windows_Glass_WillClose;
		}
		else if(mWindowsRightState == WindowState.windows_Glass_WillClose)
		{
			playRightChuanglian();
			mWindowsRightState = WindowState.windows_Chuanglian;
		}
	}
	
	void playLeftChuanglianOpen()
	{
		m_LeftChuanglian.GetComponent<tk2dSpriteAnimator>().Play("rightchuanglianopen");
	}
	void playLeftChuanglian()
	{
		m_LeftChuanglian.GetComponent<tk2dSpriteAnimator>().Play("rightchuanglian");
	}
	
	void playLeftBoliOpen()
	{
		m_LeftBoli.GetComponent<tk2dSpriteAnimator>().Play("rightboliopen");
	}
	void playLeftBoli()
	{
		m_LeftBoli.GetComponent<tk2dSpriteAnimator>().Play("rightboli");
	}
	
	
	void playRightChuanglianOpen()
	{
		m_RightChuanglian.GetComponent<tk2dSpriteAnimator>().Play("leftchuanglianopen");
	}
	void playRightChuanglian()
	{
		m_RightChuanglian.GetComponent<tk2dSpriteAnimator>().Play("leftchuanglian");
	}
	
	void playRightBoliOpen()
	{
		m_RightBoli.GetComponent<tk2dSpriteAnimator>().Play("leftboliopen");
	}
	void playRightBoli()
	{
		m_RightBoli.GetComponent<tk2dSpriteAnimator>().Play("leftboli");
	}
}
