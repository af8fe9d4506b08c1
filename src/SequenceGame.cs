using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The boy's game: repeat the animals in the order given; the whole order right wins the deflated
/// balloon, a wrong animal starts a new order.
/// </summary>
public class SequenceGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, which runs when the game panel is first activated, just before ShowRules.
    /// </summary>
    public static SequenceGame Instance;

    [SerializeField] private List<ButtonTrigger> buttons;
    [SerializeField] private TMP_Text rulesText;
    [SerializeField] private GameObject rulesPanel;
    [SerializeField] private balloonDead balloon;

    private readonly List<string> _order = new List<string>();
    private int _step;
    private bool _isPlaying;

    private void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }

    public void ShowRules()
    {
        GameState.gameState = State.isMiniGame;
        NewOrder();
        rulesPanel.SetActive(true);
        _isPlaying = true;
    }

    public void RegisterButtonClick(int buttonIndex, string animalName)
    {
        if (!_isPlaying) return;

        if (animalName != _order[_step])
        {
            NotificationManager.Instance.ShowNotification("Неправильно! Попробуй ещё раз с начала.");
            NewOrder();
            return;
        }

        _step++;
        NotificationManager.Instance.ShowNotification($"Верно: {animalName}");
        if (_step == _order.Count)
        {
            _isPlaying = false;
            balloon.AddToInventory();
            GameState.gameState = State.isGame;
        }
    }

    public void ExitGame()
    {
        _isPlaying = false;
        rulesPanel.SetActive(false);
        GameState.gameState = State.isGame;
    }

    /// <summary>
    /// Draws a new random order of the buttons' animals and starts it from the first step.
    /// </summary>
    private void NewOrder()
    {
        _order.Clear();
        foreach (var button in buttons)
        {
            _order.Add(button.animalName);
        }
        _order.Shuffle();
        _step = 0;
        rulesText.text = "Повтори порядок: " + string.Join(", ", _order);
    }
}
