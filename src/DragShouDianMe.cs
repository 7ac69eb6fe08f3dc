/*
 * Lets a UI image be dragged by making a separate copy of its sprite that follows the pointer.
 * Copies and projection planes are keyed by pointer id, so each touch has its own. OnBeginDrag
 * builds the copy and picks its plane, and OnDrag and OnEndDrag move it by projecting the pointer
 * onto that plane. Each stage posts a NotificationCenter message with the copy's RectTransform and
 * sets GameManager's drag state. On release, the state of the bin image next to the menu decides
 * whether the item is sent to the scene and the copy destroyed, or a yes/no drop window is
 * requested.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[RequireComponent(typeof(Image))]
public class DragShouDianMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool dragOnSurfaces = true;

    /// <summary>
    /// One drag copy per pointer id; once its copy is destroyed the entry is set to null, not
    /// removed.
    /// </summary>
    private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
    /// <summary>
    /// RectTransform that each pointer's screen position is projected onto.
    /// </summary>
    private Dictionary<int, RectTransform> m_DraggingPlanes = new Dictionary<int, RectTransform>();

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Without an ancestor Canvas no copy is made and nothing is recorded for this pointer.
        var canvas = FindInParents<Canvas>(gameObject);
        if (canvas == null)
            return;
       
        m_DraggingIcons[eventData.pointerId] = new GameObject(gameObject.name);

        // The copy is parented two levels up, so it is drawn outside this image's own container;
        // SetAsLastSibling then renders it above its siblings.
        m_DraggingIcons[eventData.pointerId].transform.SetParent(this.transform.parent.parent, false);
        m_DraggingIcons[eventData.pointerId].transform.SetAsLastSibling();

        var image = m_DraggingIcons[eventData.pointerId].AddComponent<Image>();

        var canvaGroup = m_DraggingIcons[eventData.pointerId].AddComponent<CanvasGroup>();
        // The copy must not block raycasts, otherwise it would sit under the pointer, become
        // pointerEnter itself and hide the real target beneath it.
        canvaGroup.blocksRaycasts = false;

        image.sprite = GetComponent<Image>().sprite;
        image.SetNativeSize();
        image.transform.localScale = new Vector3(.55f, .55f, .55f);

        // Starting plane is this image when dragging on surfaces, else the canvas;
        // SetDraggedPosition may replace it on every move.
        if (dragOnSurfaces)
            m_DraggingPlanes[eventData.pointerId] = transform as RectTransform;
        else
            m_DraggingPlanes[eventData.pointerId] = canvas.transform as RectTransform;

        // Placed under the pointer at once, so the copy does not show at its parent's origin
        // before the first OnDrag.
        SetDraggedPosition(eventData);

        GameManager.instance.m_DragState = GameManager.DragState.state_draging;
        RectTransform rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
        NotificationCenter.DefaultCenter().PostNotification(rt, "OnBeginDragHandle");
        NotificationCenter.DefaultCenter().PostNotification(rt, "onDragingItemLoaded");
    }


    public void OnDrag(PointerEventData eventData)
    {
        if (m_DraggingIcons[eventData.pointerId] != null)
        {
            SetDraggedPosition(eventData);
            GameManager.instance.m_DragState = GameManager.DragState.state_draging;
        }
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        // When dragging on surfaces, the plane becomes whatever UI object is under the pointer, so
        // the copy also takes that object's rotation.
        if (dragOnSurfaces && eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            m_DraggingPlanes[eventData.pointerId] = eventData.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // If the screen point cannot be projected onto the plane, the copy keeps its last position
        // and no ShouDianDragOn is posted.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlanes[eventData.pointerId].rotation;
            NotificationCenter.DefaultCenter().PostNotification(rt, "ShouDianDragOn");
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_DraggingIcons[eventData.pointerId] != null)
        {
            var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
            Vector3 globalMousePos;
            // The end of a drag repeats the projection; if it fails, the drag state is left as is
            // and the bin is not checked.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
            {
                rt.position = globalMousePos;
                rt.rotation = m_DraggingPlanes[eventData.pointerId].rotation;
                GameManager.instance.m_DragState = GameManager.DragState.state_notdragin;
                NotificationCenter.DefaultCenter().PostNotification(rt, "ShouDianDragEnd");

                // A closed bin means the item goes into the scene.
                if (transform.parent.Find("GameMenu").Find("ImgLajitong").GetComponent<ImgLajitongController>().mImgLajitongState == ImgLajitongController.ImgLajitongState.lajitong_close)
                {
                    //不是垃圾桶
                    NotificationCenter.DefaultCenter().PostNotification(rt, "addOBJtoDayScene");
                    // The copy is destroyed only when the bin is closed; with the bin open it
                    // stays where it was dropped while the yes/no window is requested.
                    Destroy_DraggingIcons(m_DraggingIcons, eventData);
                }
                else if (transform.parent.Find("GameMenu").Find("ImgLajitong").GetComponent<ImgLajitongController>().mImgLajitongState == ImgLajitongController.ImgLajitongState.lajitong_open)
                {
                    //垃圾桶
                    NotificationCenter.DefaultCenter().PostNotification(rt, "OnShowDropYESNOWindow");
                }
            }
        }

    }

    public void Destroy_DraggingIcons(Dictionary<int, GameObject> m_DraggingIcons, PointerEventData eventData)
    {
        // Leaves a null entry for the pointer, which makes later OnDrag and OnEndDrag calls for it
        // skip their work.
        Destroy(m_DraggingIcons[eventData.pointerId]);
        m_DraggingIcons[eventData.pointerId] = null;
    }


    /// <summary>
    /// Returns the first T found on go or on any of its ancestors, checking go first; returns null
    /// when go is null or none of them has one.
    /// </summary>
    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        Transform t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }
}
