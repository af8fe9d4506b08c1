/*
 * Plays dialogues through the shared World helpers and checks the panel, its speaker and line
 * texts, the affinity total and the endings that affinity unlocks. Talk drives a conversation by
 * key presses. Walk measures how far a half-second push to the right carries the player, which is
 * how the tests show that an open dialogue freezes movement. The tests read
 * AffinityService.Instance during and after dialogues, and every test ends by asserting that
 * Engine.Errors stayed empty.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// Jobs 19 and 20: dialogues and affinity, the four endings; then the rules they rest on.
/// </summary>
public class DialogueTests : World
{
    /// <summary>The player walks to the speaker, talks, and presses DialogueNext `next` times.</summary>
    private static void Talk(string name, int next)
    {
        Use(name);
        for (int i = 0; i < next; i++)
        {
            Press(Controls.DialogueNext);
        }
    }

    /// <summary>How far the player gets walking right for half a second.</summary>
    private static float Walk()
    {
        // Only x is compared, and the extra 0.1 s run after the input returns to zero is counted
        // too, so a frozen player must show exactly 0.
        float x = Player.transform.position.x;
        InputDevice.SetValue(Controls.Move, new Vector2(1, 0));
        Engine.Run(0.5f);
        InputDevice.SetValue(Controls.Move, Vector2.zero);
        Engine.Run(0.1f);
        return Player.transform.position.x - x;
    }

    [Fact]
    public void NurseTalksLineByLineThenRaisesAffinity()
    {
        Engine.Run(1f); // the scene's fade-in ends, the flashlight and journal keys work
        GoTo("Nurse");
        Assert.True(Shown("Hint"));

        Press(Controls.Interact);
        Assert.True(Shown("DialoguePanel"));
        Assert.Equal("Медсестра", Text("DialogueSpeaker"));
        Assert.Equal("Ты не должна здесь быть, девочка.", Text("DialogueLine"));
        Assert.False(Shown("Hint"));
        // While the panel is open, movement, the flashlight and the journal are all ignored: Walk
        // returns exactly 0 and neither the beam nor the journal window appears.
        Assert.Equal(0f, Walk());
        Press(Controls.Flash);
        Press(Controls.Journal);
        Assert.False(Shown("Beam"));
        Assert.False(Shown("JournalWindow"));

        Press(Controls.DialogueNext);
        Assert.Equal("Ключ лежит рядом со мной. Возьми его.", Text("DialogueLine"));
        Press(Controls.DialogueNext);
        Assert.Equal("И берегись доктора.", Text("DialogueLine"));
        // Affinity is still 0 while the last line is shown; the +10 arrives only when the next
        // press closes the dialogue.
        Assert.Equal(0, AffinityService.Instance.GetAffinity());

        Press(Controls.DialogueNext);
        Assert.False(Shown("DialoguePanel"));
        Assert.True(Shown("Hint"));
        Assert.Equal(10, AffinityService.Instance.GetAffinity());
        Assert.True(Walk() > 0.05f);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Each row gives the affinity added, whether CheckOne and CheckTwo run, and the ending
    /// expected; the 80 and 79 rows share their flags, so the first ending needs at least 80, and
    /// the 29 row with both flags falls to the fourth.
    /// </summary>
    [Theory]
    [InlineData(80, true, false, 1, "первая", "Ты нашла взрывчатку и инструкцию.", "Тучи пепла")]
    [InlineData(50, false, true, 2, "вторая", "Ты знаешь про эксперимент.", "Тело Эммы")]
    [InlineData(30, false, false, 3, "третья", "Уходи, пока можешь.", "Эмма покинула")]
    [InlineData(79, true, false, 3, "третья", "Уходи, пока можешь.", "Эмма покинула")]
    [InlineData(29, true, true, 4, "четвертая", "Беги, девочка.", "Эмма выбежала")]
    public void EndingIsChosenByAffinityItemsAndDetails(int affinity, bool items, bool details, int ending,
        string notice, string line, string endText)
    {
        AffinityService.Instance.AddAffinity(affinity);
        var checkEnd = Find<CheckEnd>("CheckEnd");
        if (items)
        {
            checkEnd.CheckOne();
        }
        if (details)
        {
            checkEnd.CheckTwo();
        }
        Engine.Run(0.1f);

        // Past the boss the final door shows; its dialogue turns the endings on.
        Find("FinalDoor").SetActive(true);
        // Two presses after the interaction close the door's dialogue, which hides the door and
        // shows the notice for the chosen ending.
        Talk("FinalDoor", 2);
        Assert.False(Shown("FinalDoor"));
        Assert.True(Shown("NotificationPanel"));
        Assert.Equal("Доступна " + notice + " концовка", Text("NotificationText"));
        // Exactly one of the four ending speakers is shown, the one the row expects.
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(i == ending, Shown("EndingDialogue" + i));
        }

        Talk("EndingDialogue" + ending, 0);
        Assert.Equal("Доктор", Text("DialogueSpeaker"));
        Assert.Equal(line, Text("DialogueLine"));
        Assert.False(Shown("EndScreen"));
        // The ending dialogue has two more lines after the first; only the press past the last one
        // shows the end screen.
        Press(Controls.DialogueNext);
        Press(Controls.DialogueNext);
        Assert.True(Shown("EndScreen"));
        Assert.StartsWith(endText, Text("EndText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TriggerRefusesWhilePlayerCannotMoveOrItIsOff()
    {
        // Mid-dialogue the player cannot move: interacting again does not restart it.
        Talk("GoodNPC", 1);
        Assert.Equal("Если выиграешь, я отдам тебе ключ.", Text("DialogueLine"));
        // Interact during the dialogue leaves the same line shown, so the trigger did not restart
        // the conversation.
        Press(Controls.Interact);
        Assert.Equal("Если выиграешь, я отдам тебе ключ.", Text("DialogueLine"));
        Press(Controls.DialogueNext);
        Assert.False(Shown("DialoguePanel"));

        // Taking the room key turns the nurse's dialogue off.
        GoTo("RoomKey");
        Press(Controls.Interact);
        Assert.Equal("Предмет \"Ключ от комнаты\" добавлен в инвентарь", Text("NotificationText"));
        GoTo("Nurse");
        Assert.False(Shown("Hint"));
        Press(Controls.Interact);
        Assert.False(Shown("DialoguePanel"));
        // The total of 20 holds with the nurse refused, so her +10 is not part of it.
        Assert.Equal(20, AffinityService.Instance.GetAffinity());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DialogueNextWithoutDialogueDoesNothing()
    {
        Press(Controls.DialogueNext);
        Assert.False(Shown("DialoguePanel"));

        // Three presses after the interaction reach the nurse's last line and close it, as in the
        // first test; the extra press afterwards must neither reopen the panel nor add a second
        // +10.
        Talk("Nurse", 3);
        Assert.False(Shown("DialoguePanel"));
        Press(Controls.DialogueNext);
        Assert.False(Shown("DialoguePanel"));
        Assert.True(Shown("Hint"));
        Assert.Equal(10, AffinityService.Instance.GetAffinity());
        Assert.Empty(Engine.Errors);
    }
}
