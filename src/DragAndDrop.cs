/*
 * Makes a UI element draggable. Awake caches its RectTransform and CanvasGroup. Beginning a drag
 * fades the element and stops it blocking raycasts, each drag event moves it, and ending the drag
 * restores it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDrop : MonoBehaviour, IPointerDownHandler, IBeginDragHandler,IEndDragHandler, IDragHandler, IDropHandler
{
    /// <summary>
    /// Supplies the scale factor that converts pointer movement into canvas units.
    /// </summary>
    [SerializeField] private Canvas canvas;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup= GetComponent<CanvasGroup>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("On begin drag");
        canvasGroup.alpha = 0.6f;
        // With raycasts off, the pointer reaches whatever lies under the dragged element, so a
        // target beneath it can receive the drop.
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Debug.Log("On drag");
        // The delta is in screen pixels, so a 20 px move on a canvas with scale factor 2 shifts
        // the element 10 units.
        rectTransform.anchoredPosition += eventData.delta/canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("On end drag");
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("On pointer down");
    }

    public void OnDrop(PointerEventData eventData)
    {
    }
}
