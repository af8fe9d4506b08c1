/*
 * A letter key for the hangman game: a click reports its upper-case letter through onClick and
 * then disables the button, so each letter can be guessed only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LetterButton : MonoBehaviour
{
    public char letter;
    [SerializeField] private Button button;
    public Action<char> onClick;

    private void Awake()
    {
        button.onClick.AddListener(() =>
        {
            onClick?.Invoke(char.ToUpper(letter));
            button.interactable = false;
        });
    }
}
