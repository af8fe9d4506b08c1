/*
 * Runs a letter-guessing mini-game. Each letter button reports its letter to CheckLetter, which
 * fills every matching cell of the word with that button's sprite. A wrong guess severs one random
 * rat part that is still intact, and when none remain the failed events fire. When every letter
 * position is filled the solved events fire, and onAlways fires on both outcomes. Awake puts the
 * game into the mini-game state, and SwitchState returns it to the normal game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HangmanController : MonoBehaviour
{
    [SerializeField] private GameObject letters, cells, rat;
    [SerializeField] private string word = "ИДЕАЛ";
    [SerializeField] private UnityEvent onSolved, onFailed, onAlways;

    /// <summary>
    /// Maps each button's upper-case letter to the sprite shown on that button; letters must be
    /// unique across buttons, because Add throws on a repeated key.
    /// </summary>
    private readonly Dictionary<char, Sprite> _spriteMap = new Dictionary<char, Sprite>();
    private RatPart[] _ratParts;
    private LetterButton[] _letterButtons;
    private Image[] _cellImages;
    /// <summary>
    /// Counts filled cells, so a letter that occurs twice in the word adds two.
    /// </summary>
    private int _solvedCount = 0;

    private void Awake()
    {
        GameState.gameState = State.isMiniGame;
        _ratParts = rat.GetComponentsInChildren<RatPart>();
        _cellImages = cells.GetComponentsInChildren<Image>();

        if (string.IsNullOrWhiteSpace(word))
            throw new Exception("Слово обязательно для заполнения");
        // One cell image per character is required, because cell i shows word[i].
        if (_cellImages.Length != word.Length)
            throw new Exception("Количество букв и мест под буквы отличается");

        _letterButtons = letters.GetComponentsInChildren<LetterButton>();
        foreach (var button in _letterButtons)
        {
            button.onClick += CheckLetter;
            _spriteMap.Add(char.ToUpper(button.letter),
                button.gameObject.GetComponentInChildren<Image>().sprite);
        }
    }

    private void CheckLetter(char letter)
    {
        // Guesses made after the word is complete are ignored.
        if (_solvedCount == word.Length) return;

        bool found = false;
        for (int i = 0; i < word.Length; i++)
        {
            if (char.ToUpper(word[i]) == char.ToUpper(letter))
            {
                _solvedCount++;
                found = true;
                // The letter arrives already upper-cased from LetterButton, which matches the map
                // keys.
                Sprite letterSprite = _spriteMap[letter];
                if (letterSprite != null)
                {
                    _cellImages[i].color = Color.white;
                    _cellImages[i].sprite = letterSprite;
                }
                else
                {
                    Debug.Log($"Не найден спрайт для буквы {letter}");
                }

                if (_solvedCount == word.Length)
                {
                    onSolved?.Invoke();
                    onAlways?.Invoke();
                }
            }
        }

        // A rat part is lost only when the letter occurs nowhere in the word.
        if (!found)
            DisassemblePart();
    }

    public void SwitchState()
    {
        GameState.gameState = State.isGame;
    }

    private void DisassemblePart()
    {
        var availableParts = _ratParts.Where(x => !x.IsSevered()).ToArray();

        if (availableParts.Length == 0)
        {
            onFailed?.Invoke();
            onAlways?.Invoke();
            return;
        }

        // The integer overload of Random.Range excludes the upper bound, so every index of the
        // available parts can be picked.
        availableParts[UnityEngine.Random.Range(0, availableParts.Length)].DisassemblePart();
    }
}
