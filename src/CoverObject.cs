/*
 * Lets the interacting character hide behind this object. Interact swaps in coverSprite,
 * deactivates the interactor's GameObject and subscribes Uncover to the next interact press.
 * Uncover reactivates that object, restores the default sprite and unsubscribes. CanInteract
 * returns false while covered.
 */
using UnityEngine;

/// <summary>
/// Класс, покрытия объекта
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class CoverObject : MonoBehaviour, IInteractable
{
    [SerializeField] private Sprite coverSprite;
    [SerializeField] private AudioClip coverSound;
    [SerializeField] private AudioClip uncoverSound;
    private Sprite _defaultSprite;
    private bool _isCovered;
    /// <summary>
    /// Stored so that Uncover reactivates the same object that took cover.
    /// </summary>
    private GameObject _interactor;
    private SpriteRenderer _renderer;

    private void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _defaultSprite = _renderer.sprite;
    }

    private void Uncover()
    {
        if (uncoverSound)
            SoundService.Play(uncoverSound);
        
        _isCovered = false;
        _interactor.SetActive(true);
        InputService.OnInteractPressed -= Uncover;
        _renderer.sprite = _defaultSprite;
    }
    public void Interact(GameObject interactor, GameObject hint)
    {        
        if (coverSound)
            SoundService.Play(coverSound);

        _renderer.sprite = coverSprite;
        _interactor = interactor;
        // Starting from uncovered, this flips the flag to true, so the next line deactivates the
        // interactor.
        _isCovered = !_isCovered;
        interactor.SetActive(!_isCovered);
        InputService.OnInteractPressed += Uncover;
    }

    /// <summary>
    /// Возможно ли взаимодействие
    /// </summary>
    public bool CanInteract()
    {
        return !_isCovered;
    }
}
