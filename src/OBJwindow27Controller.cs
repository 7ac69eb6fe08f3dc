/*
 * Runs two independent step sequences for the left and right halves of a window, advancing one
 * step per "OBJleftchuanglian" or "OBJrightchuanglian" notification. Each step plays a tk2d sprite
 * animation on the curtain or glass object and records the new state, and the left sequence also
 * hides or reveals a contained item. Clicks are raycast and logged but change no state by
 * themselves.
 */
using UnityEngine;

public class OBJwindow27Controller : MonoBehaviour {
	/// <summary>
	/// None is a terminal state here: no handler branch matches it, so once a side reaches None,
	/// later notifications change nothing.
	/// </summary>
	public enum WindowState
	{
		windows_None = 0,
		windows_Chuanglian = 1,
		windows_Glass = 2,
		windows_Glass_WillClose = 3,
		windows_Open = 4,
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
	
	public WindowState mWindowsLeftState;
	public WindowState mWindowsRightState;
	
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"OBJleftchuanglian");
		NotificationCenter.DefaultCenter().AddObserver(this,"OBJrightchuanglian");
		
		layerInt = LayerMask.GetMask("gameActorLayer");
		
		mWindowsLeftState = WindowState.windows_Chuanglian;
		mWindowsRightState = WindowState.windows_Chuanglian;
		
		if(m_containedItem)
		{
			// The item starts uninteractable; the null check lets a window have no contained item.
			m_containedItem.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(clickRay,out hit,20,layerInt);
			if (hit.collider&&hit.collider.GetComponent<BoxCollider>()) 
			{
				// Matching by name means a click on any same-named object on the layer counts, not
				// only this one.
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
		// Every left notification first hides the item and disables its collider, so it is visible
		// and clickable only while the left side sits in Open.
		if(m_containedItem)
		{
			m_containedItem.SetActive(false);
			m_containedItem.GetComponent<BoxCollider>().enabled = false;
		}
		// Left trace: Chuanglian to Glass (curtain opens), Glass to Open (glass opens, item
		// shown), Open to None (no animation).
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
			// Closing plays no animation and leaves the item hidden by the step above.
			mWindowsLeftState = WindowState.windows_None;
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
		// Same sequence as the left side, without any contained-item handling.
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
			mWindowsRightState = WindowState.windows_None;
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
