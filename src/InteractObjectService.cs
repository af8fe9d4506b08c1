/*
 * Scene singleton that owns the UI object used to display a single sprite. Callers open, close,
 * toggle or query it, and swap its image.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractObjectService : MonoBehaviour
{
    public static InteractObjectService Instance { get; private set; }
    private Image objectUIImage;
    [SerializeField] private GameObject objectUI;

    private void Awake()
    {
        // A second instance destroys itself and returns before Instance is touched.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        objectUIImage = objectUI.GetComponent<Image>();
        Instance = this;
    }

    public void Open()
    {
        objectUI.SetActive(true);
    }

    public void Close()
    {
        objectUI.SetActive(false);
    }

    public void Toggle()
    {
        objectUI.SetActive(!objectUI.activeSelf);
    }

    public void OpenSprite(Sprite newSprite)
    {
        SetSprite(newSprite);
        Open();
    }

    public void SetSprite(Sprite newSprite)
    {
        objectUIImage.sprite = newSprite;
        // Resizes the image to the sprite's own pixel size so that sprites of different sizes are
        // not stretched.
        objectUIImage.SetNativeSize();
    }

    public bool IsOpened()
    {
        return objectUI.activeSelf;
    }
}
