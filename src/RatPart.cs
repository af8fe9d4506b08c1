/*
 * One body part of the hangman rat, shown either whole or severed; DisassemblePart swaps the two
 * images once, and later calls change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatPart : MonoBehaviour
{
    [SerializeField] private Image normalPart, severedPart;
    private bool _isSevered = false;
    public void DisassemblePart()
    {
        if (!_isSevered)
        {
            normalPart.enabled = false;
            severedPart.enabled = true;
            _isSevered = true;
        }
    }
    public bool IsSevered()
    {
        return _isSevered;
    }
}
