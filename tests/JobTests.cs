/*
 * Plays each job in Level1 through World's input, scene and audio helpers and checks what the
 * player sees and hears: inventory slots, heart sprites, notifications, sounds heard and
 * positions. The private properties read the scene afresh on each access, so an assertion reflects
 * the state after the preceding Engine.Run, Press or Click. xUnit builds a new instance for each
 * test and calls Dispose after it, so every test also ends by asserting Engine.Errors is empty.
 * The rule tests after the jobs push the edge cases: a full pair of wards, wrapping digits,
 * repeated letters, clamped health.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test per job of JOBS.md played in Level1, then the rules those jobs rest on.
/// </summary>
public class JobTests : World, IDisposable
{
    /// <summary>
    /// The index order of Toys defines the numbers Order returns.
    /// </summary>
    private static readonly string[] Toys = { "Bear", "Ball", "Doll", "Car", "Cube" };
    /// <summary>
    /// Names the five RatXCut images that RatCut counts.
    /// </summary>
    private static readonly string[] RatParts = { "Head", "Body", "Paws", "Tail", "Ears" };

    public void Dispose() => Assert.Empty(Engine.Errors);

    private static Vector3 At => Find("Player").transform.position;
    private static Vector3 Pos(string name) => Find(name).transform.position;
    private static string Sprite(string image) => Find<Image>(image).sprite?.name;
    private static string Drawn(string name) => Find<SpriteRenderer>(name).sprite.name;
    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The three heart images become a string, ♥ where the sprite is HeartFull and · otherwise; one
    /// point of damage from full gives "♥♥·".
    /// </summary>
    private static string Hearts =>
        string.Concat(Enumerable.Range(1, 3).Select(i => Sprite("Heart" + i) == "HeartFull" ? "♥" : "·"));

    /// <summary>
    /// Lists the InventoryBar's children in hierarchy order as "name:sprite", so the tests see both
    /// the slot's name, counted from 0, and its item.
    /// </summary>
    private static string[] Slots => Find("InventoryBar").transform.Cast<Transform>()
        .Select(t => t.name + ":" + t.GetComponent<Image>().sprite.name).ToArray();

    /// <summary>
    /// The sprite name of Cell1 to Cell5, null for a cell whose image has no sprite yet.
    /// </summary>
    private static string[] Cells => Enumerable.Range(1, 5).Select(i => Sprite("Cell" + i)).ToArray();

    /// <summary>
    /// Counts the enabled cut images, from 0 to 5, one per rat part.
    /// </summary>
    private static int RatCut => RatParts.Count(p => Find<Image>("Rat" + p + "Cut").enabled);

    /// <summary>
    /// The canister, then the generator that consumes it; per the generator test this opens
    /// Elevator1.
    /// </summary>
    private static void PowerElevator()
    {
        Use("Canister");
        Use("Generator");
    }

    [Fact]
    public void WalkingAndSprintingMoveThePlayerWithTheFootstepsOfTheFloor()
    {
        // The first second lets the player get up to speed; only the second one is measured, 0.45
        // to 0.55 units, about 0.5 per second.
        InputDevice.SetValue(Controls.Move, Vector2.right);
        Engine.Run(1f);
        float x = At.x;
        Engine.Run(1f);
        Assert.InRange(At.x - x, 0.45f, 0.55f);
        Assert.Equal("FootstepsConcrete", AudioDevice.Played.Last());

        // Sprint switches to the run clip at once; 0.5 s more passes before measuring, and the
        // next second covers 0.7 to 0.8 units.
        InputDevice.Hold(Controls.Sprint);
        Engine.Run(0.1f);
        Assert.Equal("FootstepsConcreteRun", AudioDevice.Played.Last());
        Engine.Run(0.5f);
        x = At.x;
        Engine.Run(1f);
        Assert.InRange(At.x - x, 0.7f, 0.8f);
        // The walk has reached the tiles, which have no run clip: the walking clip, faster.
        Assert.Equal("FootstepsTile", AudioDevice.Played.Last());
        // Pitch 1.5 is how the tile floor makes up for its missing run clip.
        Assert.Equal(1.5f, Find<AudioSource>("Player").pitch);

        GoTo("WoodFloor");
        Assert.Equal("FootstepsWoodRun", AudioDevice.Played.Last());
        InputDevice.Release(Controls.Sprint);
        Engine.Run(0.1f);
        Assert.Equal("FootstepsWood", AudioDevice.Played.Last());
        GoTo("ConcreteFloor");
        Assert.Equal("FootstepsConcrete", AudioDevice.Played.Last());

        // After stopping and a 0.1 s settle, a full second neither moves the player nor adds a
        // sound to AudioDevice.Played.
        InputDevice.SetValue(Controls.Move, Vector2.zero);
        Engine.Run(0.1f);
        int played = AudioDevice.Played.Count;
        Vector3 stop = At;
        Engine.Run(1f);
        Assert.Equal(stop, At);
        Assert.Equal(played, AudioDevice.Played.Count);
    }

    [Fact]
    public void TheHintShowsNearWhatCanBeUsedAndInteractActsOnIt()
    {
        GoTo("Generator");
        // The generator shows no hint while the player holds no canister, unlike the locked code
        // door.
        Assert.False(Shown("Hint"));
        GoTo("CodeDoor");
        Assert.True(Shown("Hint"));
        Press(Controls.Interact);
        Assert.Equal("Дверь заперта", Note);
        GoTo("Spawn");
        Assert.False(Shown("Hint"));
    }

    [Fact]
    public void APickupLeavesTheWorldForANamedInventorySlot()
    {
        Use("Battery");
        Assert.False(Shown("Battery"));
        Assert.Equal(new[] { "0:Battery" }, Slots);
        Assert.True(Shown("NotificationPanel"));
        Assert.Equal("Предмет \"Батарейка\" добавлен в инвентарь", Note);
        Assert.Equal(1, Heard("ItemPickup"));
        Use("Explosive");
        Assert.Equal(new[] { "0:Battery", "1:Explosive" }, Slots);
        Assert.Equal("Предмет \"Взрывчатка\" добавлен в инвентарь", Note);
    }

    [Fact]
    public void ANoteOpensInTheViewerAndStaysInTheJournal()
    {
        // One second first lets the level's opening fade end, as PuzzleTests' constructor
        // explains, so the journal key works later.
        Engine.Run(1f);
        Use("Note1");
        Assert.True(Shown("NoteImage"));
        Assert.Equal("Note1", Sprite("NoteImage"));
        Assert.Equal(1, Heard("PaperRustle"));
        // A second note taken while the viewer is open does not replace Note1; after closing,
        // Interact shows Note2 from where the player still stands.
        Use("Note2");
        Assert.Equal("Note1", Sprite("NoteImage"));
        Click("CloseNote");
        Press(Controls.Interact);
        Assert.Equal("Note2", Sprite("NoteImage"));
        Click("CloseNote");
        Assert.False(Shown("NoteImage"));

        Press(Controls.Journal);
        Assert.True(Shown("JournalWindow"));
        // The journal entry button is named "0" and its label counts from 0, like the inventory
        // slots.
        Assert.Equal("Записка 0", Find("0").GetComponentInChildren<TMPro.TMP_Text>().text);
        Click("0");
        Assert.True(Find<Image>("JournalNote").enabled);
        Assert.Equal("Note1", Sprite("JournalNote"));
        Press(Controls.CloseJournal);
        Assert.False(Shown("JournalWindow"));
        // Journal toggles: two presses open and close it again.
        Press(Controls.Journal);
        Press(Controls.Journal);
        Assert.False(Shown("JournalWindow"));
    }

    [Fact]
    public void ZonesSetAndCompleteGoalsAndANotificationHidesAfterFiveSeconds()
    {
        Assert.True(Shown("GoalPanel"));
        Assert.Equal("Цель: Прочитать записку", Text("GoalText"));
        // Reading Note1 in DoctorZone completes the current reading goal; the doctor goal is set
        // only later by GoalDoctor, so DoctorZone completes it only on the second visit.
        GoTo("DoctorZone");
        Use("Note1");
        Assert.False(Shown("GoalPanel"));
        Assert.Equal("Цель выполнена: Прочитать записку", Note);

        GoTo("WhisperZone");
        Assert.Equal("Из палат доносится шёпот...", Note);
        // At 4.7 s the notification is still up and by 5.1 s it is gone, bracketing the
        // five-second lifetime.
        Engine.Run(4.7f);
        Assert.True(Shown("NotificationPanel"));
        Engine.Run(0.4f);
        Assert.False(Shown("NotificationPanel"));

        GoTo("GoalDoctor");
        Assert.Equal("Цель: Найти доктора", Text("GoalText"));
        GoTo("DoctorZone");
        Assert.False(Shown("GoalPanel"));
        Assert.Equal("Цель выполнена: Найти доктора", Note);
    }

    [Fact]
    public void DamageAndHealingShowAsHeartsOrABarAndDeathLoadsTheDeathMenu()
    {
        Assert.Equal("♥♥♥", Hearts);
        // Health starts at 3; one point of damage leaves 2, drawn as two full hearts and, once the
        // bar is active, a fill of 2/3 checked to three decimals.
        HealthService.Instance.TakeDamage(1f);
        Assert.Equal("♥♥·", Hearts);
        Assert.Equal(1, Heard("TakeDamage"));
        // Engine.Step runs one frame so the newly shown bar can take the current health before its
        // fill is read.
        Find("HealthBar").SetActive(true); // as the boss room shows it
        Engine.Step();
        Assert.Equal(2f / 3f, Find<Image>("HealthBarFill").fillAmount, 3);
        Use("GasBottle");
        Assert.Equal("♥♥♥", Hearts);
        Assert.Equal(1f, Find<Image>("HealthBarFill").fillAmount);
        // Kill loads the DeathMenu scene at once, with no Engine.Run between.
        HealthService.Instance.Kill();
        Assert.Equal("DeathMenu", Scene);
        Assert.Equal("Вы погибли", Text("DeathText"));
    }

    [Fact]
    public void GhostsHurtOncePerCooldownPassAndChase()
    {
        // Using the electrical panel calls the blue ghost, as the hangman test also asserts.
        Use("ElectricalPanel");
        Assert.True(Shown("BlueGhost"));
        GoTo("BlueGhost");
        Assert.Equal("♥♥·", Hearts);
        // Leaving and touching the ghost again inside its cooldown costs nothing; after 5 s away
        // the next touch takes a second heart.
        GoTo("Spawn");
        GoTo("BlueGhost");
        Assert.Equal("♥♥·", Hearts);
        GoTo("Spawn");
        Engine.Run(5f);
        GoTo("BlueGhost");
        Assert.Equal("♥··", Hearts);
        // The gas bottle refills the hearts before the red ghost part.
        Use("GasBottle");

        GoTo("RedGhostSpawner");
        Assert.True(Shown("RedGhost"));
        GoTo("CorridorMiddle");
        // Standing in the corridor middle, the red ghost's first hit lands by 6.5 s and its second
        // by 8 s; 8 s later the ghost is gone.
        Engine.Run(6.5f);
        Assert.Equal("♥♥·", Hearts);
        Engine.Run(1.5f);
        Assert.Equal("♥··", Hearts);
        Engine.Run(8f);
        Assert.False(Shown("RedGhost"));

        Use("ElectroPanel");
        Click("ShieldButton2");
        Assert.True(Shown("WardGhost1"));
        Vector3 home = Pos("WardGhost1");
        GoTo("WardZone");
        // The ward ghost holds its home for 4.5 s in the zone; by 6.5 s it has closed at least 0.3
        // units of its distance to the player.
        Engine.Run(4.5f);
        Assert.Equal(home, Pos("WardGhost1"));
        Engine.Run(2f);
        Assert.True(Vector3.Distance(Pos("WardGhost1"), At) < Vector3.Distance(home, At) - 0.3f);
        // Leaving the ward zone sends it straight back home, and its chase cost no heart.
        GoTo("ElectroPanel");
        Assert.Equal(home, Pos("WardGhost1"));
        Assert.Equal("♥··", Hearts);
    }

    [Fact]
    public void TheCanisterPowersTheGeneratorAndTheElevatorTakesThePlayerUp()
    {
        // Reading Note1 completes the first goal, so GoalGenerator can set the generator goal that
        // pouring later completes.
        Use("Note1");
        Click("CloseNote");
        GoTo("GoalGenerator");
        Use("Canister");
        GoTo("Generator");
        Assert.True(Shown("Hint"));
        Press(Controls.Interact);
        // Pouring empties the inventory, hides ElevatorClosed and shows the working elevator.
        Assert.Empty(Slots);
        Assert.Equal(1, Heard("CanisterPour"));
        Assert.False(Shown("ElevatorClosed"));
        Assert.True(Shown("Elevator1"));
        Assert.Equal("Цель выполнена: Найти канистру и запустить генератор", Note);

        Use("Elevator1");
        Assert.True(Shown("ElevatorPanel"));
        Click("Floor2");
        Assert.False(Shown("ElevatorPanel"));
        // Choosing Floor2 closes the panel and puts the player exactly on Floor2Point.
        Assert.Equal(Pos("Floor2Point"), At);
        Assert.Equal(1, Heard("ElevatorMovement"));
    }

    [Fact]
    public void ThePanelOpensTheHangmanAndTheSolvedWordOpensTheServiceDoor()
    {
        Use("ElectricalPanel");
        Assert.True(Shown("HangmanPanel"));
        Assert.True(Shown("BlueGhost"));
        Assert.Equal(1, Heard("FirstFloorLockShowPanel"));
        // O is a wrong letter: it cuts one rat part and its button stops being interactable, so it
        // cannot be chosen twice.
        Click("LetterO");
        Assert.Equal(1, RatCut);
        Assert.False(Find<Button>("LetterO").interactable);
        foreach (char l in "IDEAL")
        {
            Click("Letter" + l);
        }
        // The five right letters fill the cells in order; solving hides the hangman and the
        // electrical panel and unlocks the service door, which moves the player to BoilerEntry.
        Assert.Equal(new[] { "LetterI", "LetterD", "LetterE", "LetterA", "LetterL" }, Cells);
        Assert.Equal("Щиток починен. Служебная дверь открыта.", Note);
        Assert.False(Shown("HangmanPanel"));
        Assert.False(Shown("ElectricalPanel"));
        Use("ServiceDoor");
        Assert.Equal(Pos("BoilerEntry"), At);
    }

    [Fact]
    public void TheShieldPanelOpensAtMostTwoWardsShowingWhatIsInside()
    {
        Use("ElectroPanel");
        Assert.True(Shown("ElectroWindow"));
        // Opening a ward turns its button sprite on, draws its door open and shows what stands
        // inside, here a battery.
        Click("ShieldButton1");
        Assert.Equal("ShieldButtonOn1", Sprite("ShieldButton1"));
        Assert.Equal("WardDoorOpen", Drawn("WardDoor3"));
        Assert.True(Shown("WardBattery"));
        Assert.Equal("Дверь палаты открылась", Note);
        Click("ShieldButton2");
        Assert.True(Shown("WardNote"));
        Assert.True(Shown("WardGhost1"));
        // With two wards open the third is refused: its door stays closed and its ghost hidden;
        // closing ward 1 then frees a place.
        Click("ShieldButton3");
        Assert.Equal("Одновременно можно открыть только две палаты!", Note);
        Assert.Equal("WardDoorClosed", Drawn("WardDoor2"));
        Assert.False(Shown("WardGhost2"));
        Click("ShieldButton1");
        Assert.Equal("ShieldButtonOff1", Sprite("ShieldButton1"));
        Assert.False(Shown("WardBattery"));
        Assert.Equal("Дверь палаты закрылась", Note);
        // Interact closes the shield window.
        Press(Controls.Interact);
        Assert.False(Shown("ElectroWindow"));
    }

    [Fact]
    public void ThePlayerHidesInTheWardrobeUntilTheNextInteract()
    {
        // In the wardrobe the player object is hidden and the wardrobe draws its closed sprite;
        // each Interact after that toggles between the two.
        Use("Wardrobe");
        Assert.False(Shown("Player"));
        Assert.Equal("WardrobeClosed", Drawn("Wardrobe"));
        Assert.Equal(1, Heard("WardrobeClose"));
        Press(Controls.Interact);
        Assert.True(Shown("Player"));
        Assert.Equal("Wardrobe", Drawn("Wardrobe"));
        Assert.Equal(1, Heard("WardrobeOpen"));
        Press(Controls.Interact);
        Assert.False(Shown("Player"));
    }

    [Fact]
    public void TheMenusStartPauseContinueAndRestartTheGame()
    {
        // The scene is loaded from the main menu so the Start button's path, including the loading
        // state, is covered.
        SceneManager.LoadScene("MainMenu");
        Click("Start");
        Assert.Equal("Level1", Scene);
        Assert.Equal(State.isLoading, GameState.gameState);
        // Pause is ignored during loading; after 1 s it works.
        Press(Controls.Pause);
        Assert.False(Shown("PauseMenu"));
        Engine.Run(1f);
        Press(Controls.Pause);
        Assert.True(Shown("PauseMenu"));
        Assert.False(Shown("HUD"));
        // Pause sets timeScale to 0, so a held Move input leaves the player in place for a second
        // of engine time.
        Assert.Equal(0f, Time.timeScale);
        InputDevice.SetValue(Controls.Move, Vector2.right);
        Vector3 at = At;
        Engine.Run(1f);
        Assert.Equal(at, At);
        Click("Continue");
        Assert.False(Shown("PauseMenu"));
        Assert.True(Shown("HUD"));
        Engine.Run(1f);
        Assert.True(At.x > at.x);

        InputDevice.SetValue(Controls.Move, Vector2.zero);
        // Death and Restart reload Level1 with full hearts at Spawn; the battery the player stood
        // at is not carried over, and the picklock goes into slot 0.
        GoTo("Battery");
        HealthService.Instance.Kill();
        Click("Restart");
        Assert.Equal("Level1", Scene);
        Assert.Equal("♥♥♥", Hearts);
        Assert.Equal(Pos("Spawn"), At);
        // What was in reach at death stays in the old level.
        Use("Picklock");
        Assert.Equal(new[] { "0:Picklock" }, Slots);
    }

    [Fact]
    public void ARoomPlaysItsSoundAndFadesItOutWhenThePlayerLeaves()
    {
        // The music is the third AudioSource on the Sound object.
        AudioSource music = Find("Sound").GetComponents<AudioSource>()[2];
        var hum = Find<AudioSource>("BoilerRoom");
        Assert.True(music.isPlaying);
        GoTo("BoilerRoom");
        Assert.True(hum.isPlaying);
        Assert.Equal(1, Heard("BoilerHum"));
        Assert.False(music.isPlaying);
        GoTo("Spawn");
        Engine.Run(0.6f);
        // 0.6 s after leaving, the hum volume sits between 0.3 and 0.7, partway through its fade;
        // a second later it has stopped and the music is back.
        Assert.InRange(hum.volume, 0.3f, 0.7f);
        Engine.Run(1f);
        Assert.False(hum.isPlaying);
        Assert.True(music.isPlaying);
        // Ambient is heard twice: once at the start and once when the music resumes after the
        // boiler room.
        Assert.Equal(2, Heard("Ambient"));
        GoTo("Chapel");
        // The chapel's choir plays over the music without stopping it.
        Assert.Equal(1, Heard("ChoirLoop"));
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheMapCameraFollowsThePlayer()
    {
        GoTo("Storage");
        // The map camera takes a fixed position for each room, always at z -10.
        Assert.Equal(new Vector3(-26f, 0f, -10f), Pos("MapCamera"));
        GoTo("Chapel");
        Assert.Equal(new Vector3(16f, 30f, -10f), Pos("MapCamera"));
    }

    // The rules.

    [Fact]
    public void RemovingAnItemRenamesTheSlotsAfterIt()
    {
        Use("Battery");
        Use("Canister");
        Use("Picklock");
        // The generator consumes the canister from slot 1; the picklock behind it moves up and is
        // renamed 1, and the next pickup takes 2.
        Use("Generator");
        Assert.Equal("Предмет \"Канистра\" удалён из инвентаря", Note);
        Assert.Equal(new[] { "0:Battery", "1:Picklock" }, Slots);
        Use("Solvent");
        Assert.Equal(new[] { "0:Battery", "1:Picklock", "2:Solvent" }, Slots);
    }

    [Fact]
    public void AWardGhostMovesOnlyIntoAFreeOpenNeighbourAndReturnsThere()
    {
        // Opening wards 2 and 3 places ghosts 1 and 2 on WardPoint1 and WardPoint2.
        Use("ElectroPanel");
        Click("ShieldButton2");
        Click("ShieldButton3");
        Assert.Equal(Pos("WardPoint1"), Pos("WardGhost1"));
        Assert.Equal(Pos("WardPoint2"), Pos("WardGhost2"));
        // Closing ward 2 hides ghost 1; opening ward 1 then shows ghost 2 on WardPoint3.
        Click("ShieldButton2");
        Assert.False(Shown("WardGhost1"));
        Click("ShieldButton1");
        Assert.True(Shown("WardGhost2"));
        Assert.Equal(Pos("WardPoint3"), Pos("WardGhost2"));
        // Wards 1 and 3 are open, so ward 2 is refused and ghost 1 stays hidden.
        Click("ShieldButton2");
        Assert.Equal("Одновременно можно открыть только две палаты!", Note);
        Assert.False(Shown("WardGhost1"));
        Click("ShieldButton3");
        Assert.True(Shown("WardGhost2"));
        // After ward 3 closes, ghost 2 stays shown; once it has chased and the player left, it
        // returns to WardPoint3, not its first point.
        GoTo("WardZone");
        Engine.Run(6f);
        GoTo("ElectroPanel");
        Assert.Equal(Pos("WardPoint3"), Pos("WardGhost2"));
    }

    [Fact]
    public void CodeDigitsWrapAroundAndAWrongCodeKeepsTheLockOpen()
    {
        Use("CodeLock");
        Assert.True(Shown("CodeLockPanel"));
        // Digit 4 starts at 0: minus wraps it to 9 and plus wraps it back to 0.
        Click("DigitMinus4");
        Assert.Equal("Digit9", Sprite("Digit4"));
        Click("DigitPlus4");
        Assert.Equal("Digit0", Sprite("Digit4"));
        // The digits now read 2, 0, 0, 9, not the 2, 0, 1, 9 that opens the door in PuzzleTests,
        // so the panel stays open.
        Click("DigitMinus4");
        Click("DigitPlus1");
        Click("DigitPlus1");
        Assert.True(Shown("CodeLockPanel"));
    }

    [Fact]
    public void TheMemoryPuzzleEndsARoundAtTheMoveLimitAndTheThirdLossCostsAHeart()
    {
        Use("Table");
        Assert.StartsWith("Восстанови правильный порядок за 7 ходов!", Text("MemoryRulesText"));
        Click("MemoryStart");
        // One phrase per round: after the first loss two tries remain, after the second one, and
        // the third ends the game.
        string[] said = { "две попытки", "одна попытка", "Ты проиграла" };
        foreach (string words in said)
        {
            // target records the order shown at the round's start, before 5.2 s of engine time
            // pass.
            int[] target = Order();
            Engine.Run(5.2f);
            // Six moves that never reach target leave the rules hidden; the seventh hits the limit
            // of seven and brings the rules text back with the round's phrase.
            for (int move = 1; move < 7; move++)
            {
                SwapKeepingItWrong(target);
            }
            Assert.False(Shown("MemoryRules"));
            SwapKeepingItWrong(target);
            Assert.True(Shown("MemoryRules"));
            Assert.Contains(words, Text("MemoryRulesText"));
            // Five seconds pass before the next round's order is read.
            Engine.Run(5f);
        }
        // Only the third loss costs a heart: three become two.
        Assert.Equal("♥♥·", Hearts);
        Assert.False(Shown("MemoryRules"));
        // 5.5 s later no notification is up.
        Engine.Run(5.5f);
        Assert.False(Shown("NotificationPanel"));
    }

    /// <summary>
    /// For each slot 1 to 5, the index in Toys of the toy shown there, -1 if none; Bear in slot 1
    /// gives 0.
    /// </summary>
    private static int[] Order() =>
        Enumerable.Range(1, 5).Select(s => Array.FindIndex(Toys, t => Shown("Slot" + s + t))).ToArray();

    /// <summary>
    /// Tries the pairs (0,1), (0,2) and on in order and clicks the first whose swap does not yield
    /// target, so each call spends one move without winning. Example: order [1,0,2,3,4] and target
    /// [0,1,2,3,4]: swapping 0 and 1 would match, so Slot1 and Slot3 are clicked.
    /// </summary>
    private static void SwapKeepingItWrong(int[] target)
    {
        int[] order = Order();
        for (int a = 0; a < 5; a++)
        {
            for (int b = a + 1; b < 5; b++)
            {
                var next = (int[])order.Clone();
                (next[a], next[b]) = (next[b], next[a]);
                if (!next.SequenceEqual(target))
                {
                    Click("Slot" + (a + 1));
                    Click("Slot" + (b + 1));
                    return;
                }
            }
        }
    }

    [Fact]
    public void HangmanFillsEveryCellOfARepeatedLetter()
    {
        // The word field is replaced before the panel opens, so the test controls the word.
        Inspector.Set(Find<HangmanController>("HangmanPanel"), "word", "КОКОС");
        Use("ElectricalPanel");
        // One click fills both cells holding K, first and third; the others stay null.
        Click("LetterK");
        Assert.Equal(new[] { "LetterK", null, "LetterK", null, null }, Cells);
        Click("LetterO");
        // O fills the second and fourth cells but the word is not complete, so no success notice
        // yet.
        Assert.NotEqual("Щиток починен. Служебная дверь открыта.", Note);
        Click("LetterS");
        Assert.Equal(new[] { "LetterK", "LetterO", "LetterK", "LetterO", "LetterS" }, Cells);
        Assert.Equal("Щиток починен. Служебная дверь открыта.", Note);
        // No wrong letter was clicked, so no rat part is cut.
        Assert.Equal(0, RatCut);
    }

    [Fact]
    public void HangmanFailsOnAWrongLetterOnceTheWholeRatIsCut()
    {
        Use("ElectricalPanel");
        // Five wrong letters cut all five rat parts while leaving the panel open.
        foreach (char l in "OKRST")
        {
            Click("Letter" + l);
        }
        Assert.Equal(5, RatCut);
        Assert.True(Shown("HangmanPanel"));
        // A sixth wrong letter ends the game: the hangman and electrical panel are hidden and the
        // service door stays locked.
        Click("LetterM");
        Assert.Equal("Крысу разорвало. Щиток больше не открыть.", Note);
        Assert.False(Shown("HangmanPanel"));
        Assert.False(Shown("ElectricalPanel"));
        Use("ServiceDoor");
        Assert.Equal("Дверь заперта", Note);
    }

    [Fact]
    public void TheElevatorRefusesTheFloorItIsOn()
    {
        PowerElevator();
        Use("Elevator1");
        // Floor1 while on floor 1 is refused with a notice; the panel stays open and the player
        // does not move.
        Click("Floor1");
        Assert.Equal("Уже на этаже 1", Note);
        Assert.True(Shown("ElevatorPanel"));
        Assert.Equal(Pos("Floor1Point"), At);
        Click("Floor3");
        Assert.Equal(Pos("Floor3Point"), At);
        // From floor 3 the same rule refuses Floor3.
        Use("Elevator3");
        Click("Floor3");
        Assert.Equal("Уже на этаже 3", Note);
        Assert.Equal(Pos("Floor3Point"), At);
        Click("Floor1");
        Assert.Equal(Pos("Floor1Point"), At);
    }

    [Fact]
    public void QuestsIgnoreBlankGoalsAndGoalsOtherThanTheCurrentOne()
    {
        // A goal with an empty id or blank text is ignored; GoalGenerator also leaves the first
        // goal in place while the note is unread.
        QuestManager.Instance.SetGoal("", "Пусто");
        QuestManager.Instance.SetGoal("other", " ");
        GoTo("GoalGenerator");
        Assert.Equal("Цель: Прочитать записку", Text("GoalText"));
        // Completing a goal other than the current one changes nothing.
        QuestManager.Instance.CompleteGoal("other");
        Assert.Equal("Цель: Прочитать записку", Text("GoalText"));
        Use("Note1");
        GoTo("GoalDoctor");
        Assert.Equal("Цель: Найти доктора", Text("GoalText"));
        GoTo("DoctorZone");
        Assert.False(Shown("GoalPanel"));
    }

    [Fact]
    public void HealthStaysBetweenZeroAndTheMaximum()
    {
        var seen = new List<float>();
        // seen records every value OnHealthChanged passes, in order.
        HealthService.Instance.OnHealthChanged += seen.Add;
        // Restore at full health still raises the event, with 3.
        HealthService.Instance.Restore(1f);
        // 1.5 damage leaves 1.5, drawn as one full heart.
        HealthService.Instance.TakeDamage(1.5f);
        Assert.Equal("♥··", Hearts);
        // Restore clamps at 3 and damage at 0: the values are 3, 1.5, 3, 0, and reaching 0 loads
        // DeathMenu.
        HealthService.Instance.Restore(5f);
        Assert.Equal("♥♥♥", Hearts);
        HealthService.Instance.TakeDamage(7f);
        Assert.Equal(new[] { 3f, 1.5f, 3f, 0f }, seen);
        Assert.Equal("DeathMenu", Scene);
    }
}
