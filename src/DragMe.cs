using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Drag handler of an ordinary bar item: the same drag as DragShouDianMe (the flashlight's), but
/// without the ShouDianDragOn/ShouDianDragEnd posts that move the light.
/// </summary>
[RequireComponent(typeof(Image))]
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool dragOnSurfaces = true;

    // Keyed by pointerId, so each touch has its own icon and projection plane.
    private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
    private Dictionary<int, RectTransform> m_DraggingPlanes = new Dictionary<int, RectTransform>();

    public void OnBeginDrag(PointerEventData eventData)
    {
        var canvas = DragShouDianMe.FindInParents<Canvas>(gameObject);
        if (canvas == null)
            return;

        // The icon has the item's name, sits last under the grandparent (GameMenu) and does not
        // block raycasts, so pointerEnter reports the surface under it.
        var icon = new GameObject(gameObject.name);
        m_DraggingIcons[eventData.pointerId] = icon;
        icon.transform.SetParent(transform.parent.parent, false);
        icon.transform.SetAsLastSibling();

        var image = icon.AddComponent<Image>();
        icon.AddComponent<CanvasGroup>().blocksRaycasts = false;
        image.sprite = GetComponent<Image>().sprite;
        image.SetNativeSize();
        image.transform.localScale = new Vector3(.55f, .55f, .55f);

        if (dragOnSurfaces)
            m_DraggingPlanes[eventData.pointerId] = transform as RectTransform;
        else
            m_DraggingPlanes[eventData.pointerId] = canvas.transform as RectTransform;

        SetDraggedPosition(eventData);

        GameManager.instance.m_DragState = GameManager.DragState.state_draging;
        RectTransform rt = icon.GetComponent<RectTransform>();
        NotificationCenter.DefaultCenter().PostNotification(rt, "OnBeginDragHandle");
        NotificationCenter.DefaultCenter().PostNotification(rt, "onDragingItemLoaded");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (draggingIcon(eventData) != null)
        {
            SetDraggedPosition(eventData);
            GameManager.instance.m_DragState = GameManager.DragState.state_draging;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (draggingIcon(eventData) == null)
            return;
        RectTransform rt = draggingIcon(eventData).GetComponent<RectTransform>();
        if (!SetDraggedPosition(eventData))
            return;
        GameManager.instance.m_DragState = GameManager.DragState.state_notdragin;

        // By now the item was moved from the bar to the canvas (DaysController.OnBeginDragHandle),
        // so the bin is found from its parent.
        var bin = transform.parent.Find("GameMenu").Find("ImgLajitong").GetComponent<ImgLajitongController>();
        if (bin.mImgLajitongState == ImgLajitongController.ImgLajitongState.lajitong_close)
        {
            // Dropped into the scene: the icon goes, the scene object is made from it.
            NotificationCenter.DefaultCenter().PostNotification(rt, "addOBJtoDayScene");
            Destroy(m_DraggingIcons[eventData.pointerId]);
            m_DraggingIcons[eventData.pointerId] = null;
        }
        else
        {
            // Dropped on the open bin: the icon stays while the YES/NO window asks.
            NotificationCenter.DefaultCenter().PostNotification(rt, "OnShowDropYESNOWindow");
        }
    }

    GameObject draggingIcon(PointerEventData eventData)
    {
        GameObject icon;
        m_DraggingIcons.TryGetValue(eventData.pointerId, out icon);
        return icon;
    }

    /// <summary>
    /// Puts the icon under the pointer, on the plane of the surface it is over. Returns false,
    /// leaving the icon where it was, when the point cannot be projected onto that plane.
    /// </summary>
    private bool SetDraggedPosition(PointerEventData eventData)
    {
        if (dragOnSurfaces && eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            m_DraggingPlanes[eventData.pointerId] = eventData.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
            return false;
        rt.position = globalMousePos;
        rt.rotation = m_DraggingPlanes[eventData.pointerId].rotation;
        return true;
    }
}
