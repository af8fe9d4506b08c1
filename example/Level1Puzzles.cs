/*
 * Builds the five puzzles, each as a hidden canvas panel plus the world spot that opens it, and
 * wires what each result unlocks. The generator frees the floor 1 elevator, whose panel is shared
 * with floors 2 and 3. The code lock opens a door, and the hangman on the electrical panel decides
 * the service door. The memory game supplies the electrical key and the photo, and the boy's
 * sequence game supplies a deflated balloon that pairs with the gas bottle. It relies on canvas,
 * fade and virtualCamera from BuildPanels, and reads archiveEntry, boilerEntry, blueGhost, photo,
 * goodNpc and boyDialogue at build time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static partial class Level1
{
    private static void BuildPuzzles()
    {
        BuildElevator();
        BuildCodeLock();
        BuildHangman();
        BuildMemory();
        BuildBoyGame();
    }

    /// <summary>
    /// The generator opens the floor 1 elevator; one panel serves the elevator of each floor.
    /// </summary>
    private static void BuildElevator()
    {
        GameObject panel = Make.Obj("ElevatorPanel", canvas, active: false);
        var panelUI = Make.Add<ElevatorPanelUI>(panel);
        // Arrival points sit at x 74 on each floor, at y 0, 30 and 60. Each button goes into
        // panelUI's field buttonFloor1 to buttonFloor3 by that built name, so the field names must
        // match it.
        var points = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            Button button = Make.Button("Floor" + (i + 1), panel.transform);
            Inspector.Set(panelUI, "buttonFloor" + (i + 1), button);
            points[i] = Make.Obj("Floor" + (i + 1) + "Point", null, 74, 30 * i).transform;
        }

        GameObject closed = Make.Obj("ElevatorClosed", null, 74, 0);
        Make.Add<SpriteRenderer>(closed).sprite = Make.Sprite("ElevatorClosed");
        for (int i = 0; i < 3; i++)
        {
            // Only the floor 1 elevator starts inactive, since i > 0 is false for i = 0. It is
            // handed to the Generator as elevatorOpen, alongside the ElevatorClosed sprite at the
            // same spot.
            GameObject elevator = Spot("Elevator" + (i + 1), 74, 30 * i, i > 0);
            Make.Add<ElevatorController>(elevator, ("elevatorPanelUI", panel), ("panelUI", panelUI),
                ("fadeTransition", fade), ("floor1Position", points[0]), ("floor2Position", points[1]),
                ("floor3Position", points[2]), ("cinemachineCamera", virtualCamera));
            if (i == 0)
            {
                Make.Add<Generator>(Spot("Generator", 69, 0), ("elevatorClose", closed),
                    ("elevatorOpen", elevator), ("associatedGoalId", "generator"));
            }
        }
    }

    /// <summary>
    /// The code lock opens the door to the key room; the service door stays locked until the hangman is solved.
    /// </summary>
    private static void BuildCodeLock()
    {
        // The door is made before the lock because FourDigitLock takes it as a field.
        var door = Make.Add<DoorController>(Spot("CodeDoor", 33, 0), ("exitPoint", archiveEntry));
        GameObject panel = Make.Obj("CodeLockPanel", canvas, active: false);
        var digits = new List<Sprite>();
        for (int d = 0; d < 10; d++)
        {
            digits.Add(Make.Sprite("Digit" + d));
        }
        var cells = new List<Digit>();
        // The cells are added after the lock exists, because each cell's buttons call codeLock.
        // All four cells start on the digit 0 sprite, and the code to reach is 2019.
        var codeLock = Make.Add<FourDigitLock>(Spot("CodeLock", 30, 0), ("cellsLock", cells),
            ("digitImages", digits), ("fourDigitLockUI", panel), ("rightCode", "2019"), ("door", door));
        for (int i = 0; i < 4; i++)
        {
            // Copied so each pair of buttons changes its own cell, 0 to 3, rather than the final
            // loop value of 4.
            int cell = i;
            cells.Add(new Digit { imageDigit = Make.Image("Digit" + (i + 1), panel.transform, digits[0]) });
            Make.Button("DigitPlus" + (i + 1), panel.transform, () => codeLock.PositiveCode(cell));
            Make.Button("DigitMinus" + (i + 1), panel.transform, () => codeLock.NegativeCode(cell));
        }
    }

    /// <summary>
    /// Each entry pairs a Cyrillic letter with a Latin name used for its object and sprite, such as
    /// LetterI. The twelve include every letter of the word ИДЕАЛ plus seven others.
    /// </summary>
    private static readonly (char letter, string name)[] Letters =
    {
        ('И', "I"), ('Д', "D"), ('Е', "E"), ('А', "A"), ('Л', "L"),
        ('О', "O"), ('К', "K"), ('Р', "R"), ('С', "S"), ('Т', "T"), ('М', "M"), ('Н', "N")
    };

    /// <summary>
    /// The electrical panel opens the hangman and calls the blue ghost; solving it opens the service door,
    /// either end closes the panel for good.
    /// </summary>
    private static void BuildHangman()
    {
        var serviceDoor = Make.Add<DoorController>(Spot("ServiceDoor", 19, 0),
            ("exitPoint", boilerEntry));
        GameObject panel = Make.Obj("HangmanPanel", canvas, active: false);
        GameObject letters = Make.Obj("Letters", panel.transform);
        foreach ((char letter, string name) in Letters)
        {
            Button button = Make.Button("Letter" + name, letters.transform);
            button.GetComponent<Image>().sprite = Make.Sprite("Letter" + name);
            Make.Add<LetterButton>(button.gameObject, ("letter", letter), ("button", button));
        }
        GameObject cells = Make.Obj("Cells", panel.transform);
        // Five cells, one per letter of the five-letter word.
        for (int i = 1; i <= 5; i++)
        {
            Make.Image("Cell" + i, cells.transform);
        }
        GameObject rat = Make.Obj("Rat", panel.transform);
        // Each rat part has a visible whole image and a hidden cut image, and RatPart receives
        // both.
        foreach (string part in new[] { "Head", "Body", "Paws", "Tail", "Ears" })
        {
            GameObject go = Make.Obj("Rat" + part, rat.transform);
            Image cut = Make.Image("Rat" + part + "Cut", go.transform, Make.Sprite("Rat" + part + "Cut"));
            cut.enabled = false;
            Make.Add<RatPart>(go, ("normalPart", Make.Image("Rat" + part + "Whole", go.transform, Make.Sprite("Rat" + part))),
                ("severedPart", cut));
        }

        GameObject electrical = Spot("ElectricalPanel", 13, 0);
        // The spot receives the hangman panel and the current value of blueGhost, so that field
        // must be set before BuildPuzzles runs.
        var panelLock = Make.Add<ElectricalPanelLock>(electrical, ("electricalPanelLockUI", panel), ("ghost", blueGhost));
        var hangman = Make.Add<HangmanController>(panel, ("letters", letters), ("cells", cells), ("rat", rat),
            ("word", "ИДЕАЛ"));
        // On success, the service door opens (its exit point is boilerEntry) and a notice is
        // posted through the NotificationManager singleton.
        Inspector.Set(hangman, "onSolved", Event(serviceDoor.Open,
            () => NotificationManager.Instance.ShowNotification("Щиток починен. Служебная дверь открыта.")));
        Inspector.Set(hangman, "onFailed", Event(
            () => NotificationManager.Instance.ShowNotification("Крысу разорвало. Щиток больше не открыть.")));
        // Three calls are added to this event in order: the hangman switches state, the lock's
        // CastleLock runs, and the ElectricalPanel spot is deactivated, which also removes its
        // trigger.
        Inspector.Set(hangman, "onAlways", Event(hangman.SwitchState, panelLock.CastleLock, () => electrical.SetActive(false)));
    }

    private static readonly string[] Toys = { "Bear", "Ball", "Doll", "Car", "Cube" };

    /// <summary>
    /// The table opens the memory puzzle; a win gives the electrical key and shows the photo.
    /// </summary>
    private static void BuildMemory()
    {
        GameObject panel = Make.Obj("MemoryPanel", canvas, active: false);
        var slots = new UISlot[5];
        // Five slots, each a button holding one hidden image per toy, in the same order as Toys.
        for (int s = 0; s < 5; s++)
        {
            Button button = Make.Button("Slot" + (s + 1), panel.transform);
            var images = new Image[Toys.Length];
            for (int t = 0; t < Toys.Length; t++)
            {
                images[t] = Make.Image("Slot" + (s + 1) + Toys[t], button.transform, Make.Sprite(Toys[t]));
                images[t].gameObject.SetActive(false);
            }
            slots[s] = Make.Add<UISlot>(button.gameObject, ("slotIndex", s), ("itemImages", images));
            // The click listener is added here rather than through Make.Button because the UISlot
            // it calls only exists after the button.
            button.onClick.AddListener(slots[s].OnSlotClick);
        }
        GameObject rules = Make.Obj("MemoryRules", panel.transform, active: false);
        TMP_Text rulesText = Make.Text("MemoryRulesText", rules.transform);
        Button start = Make.Button("MemoryStart", rules.transform);

        // The key comes from Item, so it exists only under the inactive Items root and never lies
        // in the world.
        Make.Add<MemoryPuzzleUI>(panel, ("slots", slots), ("key", Item<ElectricalKey>("ElectricalKey")),
            ("photo", photo), ("rulesPanel", rules), ("goodNPC", goodNpc), ("rulesText", rulesText),
            ("startButton", start), ("enterGameSound", Make.Clip("MemoryEnter")),
            ("itemClickSound", Make.Clip("MemoryClick")), ("itemDropSound", Make.Clip("MemoryDrop")),
            ("itemsShuffleSound", Make.Clip("MemoryShuffle")), ("winGameSound", Make.Clip("MemoryWin")),
            ("looseGameSound", Make.Clip("MemoryLose")));
        Make.Add<Table>(Spot("Table", 55, 30), ("gamePanelUI", panel));
    }

    private static readonly (string name, string animal)[] Animals =
    {
        ("Cat", "Кошка"), ("Dog", "Собака"), ("Cow", "Корова"), ("Duck", "Утка")
    };

    /// <summary>
    /// The boy's game wins the deflated balloon; the gas bottle inflates it and brings the boy's dialogue.
    /// </summary>
    private static void BuildBoyGame()
    {
        GameObject panel = Make.Obj("AnimalPanel", canvas, active: false);
        GameObject rules = Make.Obj("AnimalRules", panel.transform, active: false);
        var buttons = new List<ButtonTrigger>();
        // Button i, its trigger's buttonIndex i and Animals[i] line up. The label and animalName
        // both use the Russian name.
        for (int i = 0; i < Animals.Length; i++)
        {
            Button button = Make.Button(Animals[i].name, panel.transform);
            Make.Label(button, Animals[i].animal);
            var trigger = Make.Add<ButtonTrigger>(button.gameObject, ("buttonIndex", i), ("animalName", Animals[i].animal));
            button.onClick.AddListener(trigger.OnClick);
            buttons.Add(trigger);
        }
        // SequenceGame gets the trigger list and a code-only deflated balloon item.
        Make.Add<SequenceGame>(panel, ("buttons", buttons), ("rulesText", Make.Text("AnimalRulesText", rules.transform)),
            ("rulesPanel", rules), ("balloon", Item<balloonDead>("DeflatedBalloon")));
        Make.Add<BoyGame>(Spot("BoyGame", 41, 30), ("gamePanelUI", panel), ("boyDialogue", boyDialogue));

        // The bottle is a world pickup at 44, 30, three units from the boy's game. Its inflated
        // balloon and the boy's dialogue are assigned directly as properties.
        var bottle = Pickup<InteractGasBottle>("GasBottle", 44, 30);
        bottle.BalloonAlive = Item<balloonAlive>("InflatedBalloon").gameObject;
        bottle.BoyDialogue = boyDialogue;
    }
}
