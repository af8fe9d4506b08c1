/*
 * Limits clicks on this object's Image to pixels whose alpha is at least _alphaLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMask : MonoBehaviour
{
    [SerializeField] private float _alphaLevel = 1.0f;
    private Image _imageButton;
    private void Start()
    {
        _imageButton = GetComponent<Image>();
        _imageButton.alphaHitTestMinimumThreshold = _alphaLevel;
    }
}
