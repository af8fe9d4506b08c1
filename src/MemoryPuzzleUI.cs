/*
 * Runs a swap-to-restore memory puzzle over five item IDs shown in a row of UI slots. StartPuzzle
 * switches the game to mini-game state and shows the rules. The Start button or a timer then
 * launches RunAttempt, which shows a random target order, counts down, and reshuffles it for the
 * player to fix by swapping slot pairs within maxMoves. The rules panel doubles as the message
 * box, and the showType string decides which method Invoke calls when a message times out:
 * restart, win reward or plain close. Running out of attempts costs one health, and a win restores
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MemoryPuzzleUI : MonoBehaviour
{
    public static MemoryPuzzleUI Instance;

    [Header("Слоты")]
    public UISlot[] slots;

    private List<int> targetSequence;
    private int attemptsLeft;
    private int moveCount;
    private UISlot selectedSlot;
    private bool isSolving;
    
    [SerializeField] private ElectricalKey key;
    [SerializeField] private GameObject photo;
    [SerializeField] private GameObject rulesPanel;
    [SerializeField] private GameObject goodNPC;
    [SerializeField] private TMP_Text rulesText;
    [SerializeField] private Button startButton;
    
    [Header("Звуки")]
    [SerializeField] private AudioClip enterGameSound;
    [SerializeField] private AudioClip itemClickSound;
    [SerializeField] private AudioClip itemDropSound;
    [SerializeField] private AudioClip itemsShuffleSound;
    [SerializeField] private AudioClip winGameSound;
    [SerializeField] private AudioClip looseGameSound;
    
    [Header("Настройки")]
    public int maxAttempts = 3;
    public float memorizeTime = 5f;
    
    [Header("Ограничение по ходам")]
    public int maxMoves = 7;

    private void Awake()
    {
        // The first instance becomes Instance, and any later one destroys its GameObject.
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
        
        // 🔹 ВАЖНО: сначала убираем старые обработчики кнопки
        if (startButton != null)
        {
            // Removing listeners first leaves OnStartButtonClick as the only code-added listener
            // on the button.
            startButton.onClick.RemoveAllListeners();
            // 🔹 ПОТОМ подписываемся на новую логику
            startButton.onClick.AddListener(OnStartButtonClick);
        }
    }

    // Метод для старта игры по нажатию кнопки
    private void OnStartButtonClick()
    {
        // Cancelling pending invokes stops the auto-start timer from launching a second round
        // after the click.
        CancelInvoke();
        rulesPanel.SetActive(false);
        StartCoroutine(RunAttempt());
    }

    public void StartPuzzle()
    {
        GameState.gameState =  State.isMiniGame;
        attemptsLeft = maxAttempts;
        
        // With the defaults this reads 7 moves and 3 attempts.
        string rulesMessage =
            $"Восстанови правильный порядок за {maxMoves} ходов!\n" +
            "Кликни на слот, чтобы выбрать предмет, затем на другой слот - чтобы обменять.\n" +
            $"У тебя есть {maxAttempts} попытки.";  
        
        ShowMessageInRulesPanel(rulesMessage, 5f, "Start");
    }

    public void HidePuzzle()
    {
        CancelInvoke();
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    // Метод для вывода сообщения в панель правил
    // showType: "Start" (с кнопкой), "Win", "Fail", "" (без кнопки, просто информационное окно)
    public void ShowMessageInRulesPanel(string message, float duration, string showType = "")
    {
        rulesText.text = message;
        
        if (startButton != null)
        {
            // Включаем кнопку только для стартового окна
            bool isStartMessage = (showType == "Start");
            startButton.gameObject.SetActive(isStartMessage);
        }
        
        rulesPanel.SetActive(true);
        isSolving = false; // Чтобы нельзя было кликать по слотам во время сообщения
        NotificationManager.Instance?.ShowNotification("");
        // Clears any callback still pending from an earlier message, so only the one scheduled
        // below fires.
        CancelInvoke();

        // The callbacks are named by string, so these methods must keep their names for Invoke to
        // find them.
        switch (showType)
        {
            case "Start":
                // Ждем нажатия на кнопку!
                break;
            case "Fail":
                Invoke("RestartAttempt", duration);
                break;
            case "Win":
                Invoke("OnWinMessageClosed", duration);
                break;
            case "FinalLoss": 
                Invoke("OnFinalLossMessageClosed", duration);
                break;
            default:
                Invoke("HideRulesPanel", duration);
                break;
        }
        // Проверяем, какое именно сообщение, чтобы сыграть нужный звук
        if (showType == "Start" && enterGameSound)
        {
            SoundService.Play(enterGameSound);
        }

        // Для окна Старт запускаем таймер отсюда (если нужно автостарт)
        // Но лучше всего оставить запуск через кнопку.
        if (showType == "Start")
        {
            // The Start case also schedules StartGameAfterRules, so the round begins after
            // duration seconds if the button is not pressed.
            Invoke("StartGameAfterRules", duration);
        }
    }

    // Атопуск игры после показа правил (если игрок не нажал кнопку)
    private void StartGameAfterRules()
    {
        rulesPanel.SetActive(false);
        StartCoroutine(RunAttempt());
    }

    /// <summary>
    /// Runs after the win message: it shows the photo, hides the NPC, hands over the key and
    /// returns control to normal play.
    /// </summary>
    private void OnWinMessageClosed()
    {
        rulesPanel.SetActive(false); 
        photo.SetActive(true);
        goodNPC.SetActive(false);
        key.AddToInventory();
        GameState.gameState = State.isGame;
    }
    
    private void OnFinalLossMessageClosed()
    {
        rulesPanel.SetActive(false);
    }
    
    private void HideRulesPanel()
    {
        rulesPanel.SetActive(false);
    }
    
    // Основная логика раунда
    private IEnumerator RunAttempt()
    {
        // 1. Перемешиваем и показываем верный вариант
        targetSequence = new List<int>(new int[] { 0, 1, 2, 3, 4 });
        // The target is a random order of IDs 0 to 4, drawn anew for each round.
        targetSequence.Shuffle();
        moveCount = 0;
        
        ShowSequence(targetSequence);
        NotificationManager.Instance?.ShowNotification($"Запомни порядок! {memorizeTime} секунд...");
        
        // 2. Отсчет
        float timer = memorizeTime;
        // Counts down in unscaled time, so the memorize phase runs even if the time scale is
        // changed. The notice shows the remaining seconds rounded up.
        while (timer > 0)
        {
            yield return null;
            timer -= Time.unscaledDeltaTime;
            NotificationManager.Instance?.ShowNotification($"Осталось: {Mathf.Ceil(timer)} сек");
        }

        // 3. Перемешиваем и даём работать
        NotificationManager.Instance?.ShowNotification("");
        // The working order is a reshuffled copy, which leaves targetSequence as the answer for
        // CheckWin.
        var shuffled = new List<int>(targetSequence);
        shuffled.Shuffle();

        ShowSequence(shuffled);
        isSolving = true;

        if (itemsShuffleSound)
        {
            SoundService.Play(itemsShuffleSound);
        }
    }

    private void ShowSequence(List<int> sequence)
    {
        for (int i = 0; i < slots.Length && i < sequence.Count; i++)
            slots[i].SetItem(sequence[i]);
    }

    // Метод, который вызывают слоты при клике
    public void SelectSlot(UISlot slot)
    {
        // Clicks are ignored outside the solving phase, such as during the countdown or while a
        // message is shown.
        if (!isSolving) return;

        if (selectedSlot == null)
        {
            if (itemClickSound)
            {
                SoundService.Play(itemClickSound);
            }
            
            selectedSlot = slot;
            selectedSlot.SetHighlighted(true);
        }
        else
        {
            if (selectedSlot == slot) // Если кликнули повторно по тому-же самому слоту, то отмена
            {
                if (itemDropSound)
                {
                    SoundService.Play(itemDropSound);
                }
                
                selectedSlot.SetHighlighted(false);
                selectedSlot = null;
                return;
            }

            if (itemDropSound)
            {
                SoundService.Play(itemDropSound);
            }

            // Swapping the two slots' IDs counts as one move, however far apart the slots are.
            int tempID = selectedSlot.CurrentItemID;
            selectedSlot.SetItem(slot.CurrentItemID);
            slot.SetItem(tempID);

            selectedSlot.SetHighlighted(false);
            selectedSlot = null;
            
            moveCount++;
            if (isSolving)
                NotificationManager.Instance?.ShowNotification($"Ходов было сделано: {moveCount}\nОсталось: {maxMoves - moveCount}");
            // Win is checked before the move limit, so solving on the last allowed move still
            // wins. Example: with maxMoves 7, a seventh swap that completes the order wins;
            // otherwise that swap fails the attempt.
            if (CheckWin())
            {
                Win();
                
            }
            else if (moveCount >= maxMoves)
            {
                FailAttempt();
            }
        }
        
        
    }
    
    private bool CheckWin()
    {
        // Compares the slots one by one with the target, so there must be no more slots than the
        // five target entries.
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].CurrentItemID != targetSequence[i])
                return false; 
        }
        return true; // все верно
    }

    private void Win()
    {
        if (winGameSound)
        {
            SoundService.Play(winGameSound);
        }
        
        isSolving = false; // заблокировать слоты
        string message = "У тебя хорошо получилось, ты умная девочка, спасибо, что поиграла со мной! "+
                         "Я обещал тебе ключ, держи. А еще я хочу подарить тебе фотографию, " + 
                         "я нашел ее на полу.";
        // The win message appears one second later, when one health is also restored. After five
        // more seconds OnWinMessageClosed gives the reward.
        StartCoroutine(ShowMessageWithDelay(message, 5f, "Win", 1f));
    }

    public void FailAttempt()
    {
        if (looseGameSound)
        {
            SoundService.Play(looseGameSound); 
        }
        
        isSolving = false;
        // With maxAttempts 3 the counts run 2, 1, 0. The messages match only 2 and 1, and any
        // other count, including 0, takes the final branch. That branch deals one damage and shows
        // a message only if the player survives.
        attemptsLeft--;

        string message = "";
        if (attemptsLeft == 2)
        {
            message = "Как ловко я тебя запутал, какой я молодец! У тебя есть еще две попытки.";
        }
        else if (attemptsLeft == 1)
        {
            message = "Почему ты не можешь справиться, ты не стараешься!? У тебя остается одна попытка.";
        }
        else
        {
            message = "Ты проиграла, ты обидела меня, убирайся отсюда!";
            HealthService.Instance.TakeDamage(1);
            if (HealthService.Instance.CurrentHealth > 0)
            {
                ShowMessageInRulesPanel(message, 5f, "FinalLoss");
                // Closing out the loss returns control to normal play, and no further round is
                // scheduled.
                GameState.gameState = State.isGame;
            }
            return;
        }
        // After five seconds RestartAttempt hides the panel and starts a new round.
        ShowMessageInRulesPanel(message, 5f, "Fail");
    }

    // Метод, перезапускающий раунд после сообщения о проигрыше
    private void RestartAttempt()
    {
        rulesPanel.SetActive(false);
        if (attemptsLeft > 0)
        {
            StartCoroutine(RunAttempt());
        }
    }
    
    IEnumerator ShowMessageWithDelay(string message, float duration, string showType, float delay)
    {
        // WaitForSeconds uses scaled time, unlike the countdown in RunAttempt.
        yield return new WaitForSeconds(delay);
        HealthService.Instance.Restore(1);
        ShowMessageInRulesPanel(message, duration, showType);
    }
}
