/*
 * A memory-puzzle slot that shows at most one item image from its list and can outline that image
 * to mark a selection. SetItem hides all images, removes the old outline and, for a valid index,
 * shows that image with a new disabled outline. Any other index leaves the slot empty at -1.
 * Clicks are passed on to the puzzle UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlot : MonoBehaviour
{
    /// <summary>
    /// -1 marks an empty slot.
    /// </summary>
    private int currentItemID = -1;
    private Outline currentOutline;

    public int slotIndex;

    [Header("Ссылки на изображения предметов")] public Image[] itemImages;

    [Header("Выделение")] public Color highlightColor = new Color(0.8627451f, 0.078431375f, 0.23529412f);
    public float highlightThickness = 5f;

    public int CurrentItemID => currentItemID;

    public void SetItem(int itemID)
    {
        foreach (var img in itemImages) img.gameObject.SetActive(false);

        // The outline sits on the image shown before, so it is removed before a new one is added.
        if (currentOutline != null)
        {
            Destroy(currentOutline);
            currentOutline = null;
        }

        if (itemID >= 0 && itemID < itemImages.Length)
        {
            itemImages[itemID].gameObject.SetActive(true);
            currentItemID = itemID;

            currentOutline = itemImages[itemID].gameObject.AddComponent<Outline>();
            currentOutline.effectColor = highlightColor;
            currentOutline.effectDistance = new Vector2(highlightThickness, highlightThickness);
            // Added in a disabled state; SetHighlighted turns it on.
            currentOutline.enabled = false;
        }
        else
        {
            currentItemID = -1;
        }
    }

    public void SetHighlighted(bool highlighted)
    {
        if (currentOutline != null) currentOutline.enabled = highlighted;
    }

    public void OnSlotClick()
    {
        MemoryPuzzleUI.Instance?.SelectSlot(this);
    }
}
