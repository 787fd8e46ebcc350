/*
 * Swaps the mouse cursor to cursorTexture while the pointer is over this UI element, with hotspot
 * as the click point, and restores the default cursor through a null texture when the pointer
 * leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UI_TextMouseHoverDetection : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool isMouseOver = false;
    public Vector2 hotspot = Vector2.zero;
    public Texture2D cursorTexture;
    public void OnPointerEnter(PointerEventData eventData)
    {
        isMouseOver = true;
        Cursor.SetCursor(cursorTexture, hotspot, CursorMode.Auto);
        Debug.Log("La souris est sur le Texte dernieres recherches");
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isMouseOver = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
    private void Update()
    {
    }
}
