/*
 * Plays the puzzles of Level1 (animal repeat, memory toys, code lock, flashlight, room cameras and
 * shirt paint) and checks their rewards and refusals. xUnit builds a fresh instance per test, and
 * the constructor lets the opening fade end before any input. The helpers read their answers from
 * the UI: Order parses the animals from the rules text, ShownToys reads which toy is active in
 * each slot, and Slots gives the inventory sprites without the slot names JobTests adds.
 */
using System;
using System.Linq;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.U2D.Animation;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 8, 10, 12, 13, 15 and 23 of JOBS.md played in Level1, then the rules they rest on.
/// </summary>
public class PuzzleTests : World
{
    /// <summary>
    /// The index order of Toys defines the numbers ShownToys returns.
    /// </summary>
    private static readonly string[] Toys = { "Bear", "Ball", "Doll", "Car", "Cube" };

    public PuzzleTests()
    {
        // The level opens with a fade that holds the game in the loading state for 0.9 s.
        Engine.Run(1f);
    }

    [Fact]
    public void RepeatingTheAnimalsWinsTheBalloonTheGasBottleInflatesForTheBoy()
    {
        Use("BoyGame");
        Assert.True(Shown("AnimalRules"));
        // The rules text names four animals; repeating them in order gives the deflated balloon.
        Assert.Equal(4, Order().Length);
        Repeat(Order());
        Assert.Equal("Предмет \"Сдутый шарик\" добавлен в инвентарь", Note);
        Assert.Equal(new[] { "DeflatedBalloon" }, Slots());

        // Interact closes the animal panel, and the boy's game gives way to his dialogue.
        Press(Controls.Interact);
        Assert.False(Shown("AnimalPanel"));
        Assert.False(Shown("BoyGame"));
        Assert.True(Shown("BoyDialogue"));

        // The gas bottle stays in the first slot and turns the balloon into the inflated one.
        Use("GasBottle");
        Assert.Equal(new[] { "GasBottle", "InflatedBalloon" }, Slots());
        Use("BoyDialogue");
        Assert.Equal("Мой шарик! Ты его надула!", Text("DialogueLine"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PuttingTheToysBackInOrderGivesTheKeyAndThePhotoAndRetiresTheTable()
    {
        // The room key held first is not the puzzle's key: the table opens and closes as before.
        Use("RoomKey");
        // With the room key held, Use opens the table and Interact closes it again, leaving the
        // table in place.
        Use("Table");
        Press(Controls.Interact);
        Assert.False(Shown("MemoryPanel"));
        Assert.True(Shown("Table"));

        Press(Controls.Interact);
        // target is read right after Start, before 5.2 s of engine time pass.
        Click("MemoryStart");
        int[] target = ShownToys();
        Assert.DoesNotContain(-1, target);
        Engine.Run(5.2f);
        int[] toys = ShownToys();
        // If the toys already match target, the loop below clicks nothing, so swapping slots 1 and
        // 2 first ensures a swap is played.
        if (toys.SequenceEqual(target))
        {
            Click("Slot1");
            Click("Slot2");
            toys = ShownToys();
        }
        // For each slot i, the toy target wants there is looked up from i onward and swapped in
        // with two clicks, and the local copy mirrors the swap. Example: toys [1,0,2,3,4], target
        // [0,1,2,3,4]: at i=0, j=1, so Slot1 then Slot2 are clicked and toys becomes [0,1,2,3,4].
        for (int i = 0; i < toys.Length; i++)
        {
            int j = Array.IndexOf(toys, target[i], i);
            if (j == i)
            {
                continue;
            }
            Click("Slot" + (i + 1));
            Click("Slot" + (j + 1));
            (toys[i], toys[j]) = (toys[j], toys[i]);
        }
        Assert.Equal(target, ShownToys());

        // The success text shows 1.5 s after the last swap and clears 5 s later, when the photo
        // and the key appear and the good NPC is gone.
        Engine.Run(1.5f);
        Assert.True(Shown("MemoryRules"));
        Assert.StartsWith("У тебя хорошо получилось", Text("MemoryRulesText"));
        Engine.Run(5f);
        Assert.False(Shown("MemoryRules"));
        Assert.True(Shown("Photo"));
        Assert.False(Shown("GoodNPC"));
        Assert.Equal("Предмет \"Ключ\" добавлен в инвентарь", Note);
        // The notice names a key, but its slot sprite is ElectricalKey, after the RoomKey.
        Assert.Equal(new[] { "RoomKey", "ElectricalKey" }, Slots());

        Press(Controls.Interact);
        Assert.False(Shown("MemoryPanel"));
        Assert.False(Shown("Table"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheRightFourDigitsOpenTheDoorAndTakeThePlayerThrough()
    {
        Use("CodeLock");
        Assert.True(Shown("CodeLockPanel"));
        // From 0, 0, 0, 0: two pluses on digit 1, one plus on digit 3 and one minus on digit 4
        // (wrapping 0 to 9) give 2, 0, 1, 9, which opens the door.
        foreach (string button in new[] { "DigitPlus1", "DigitPlus1", "DigitPlus3", "DigitMinus4" })
        {
            Click(button);
        }
        Assert.Equal(new[] { "Digit2", "Digit0", "Digit1", "Digit9" },
            Enumerable.Range(1, 4).Select(i => Find<Image>("Digit" + i).sprite.name));
        Assert.False(Shown("CodeLockPanel"));
        Assert.False(Shown("CodeLock"));
        AssertPlayerAt("ArchiveEntry");
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABatteryRechargesAFlatFlashlight()
    {
        Press(Controls.Flash);
        Assert.True(Shown("Beam"));
        Assert.True(Shown("FlashlightBar"));
        // 12 s drains the full charge; Flash then cannot turn the beam on.
        Engine.Run(12f);
        Assert.False(Shown("Beam"));
        Press(Controls.Flash);
        Assert.False(Shown("Beam"));

        Use("Battery");
        Assert.Equal(new[] { "Battery" }, Slots());
        // Reload consumes the battery and refills the charge to 1.
        Press(Controls.Reload);
        Assert.Equal("Предмет \"Батарейка\" удалён из инвентаря", Note);
        Assert.Empty(Slots());
        Press(Controls.Flash);
        Assert.True(Shown("Beam"));
        Assert.Equal(1f, Find<Image>("FlashlightCharge").fillAmount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCameraIsBoundToEachRoomEntered()
    {
        var confiner = Find<CinemachineConfiner2D>("VirtualCamera");
        // The confiner starts on the Lobby collider and switches to each room's PolygonCollider2D
        // when the room is entered.
        Assert.Same(Find<PolygonCollider2D>("Lobby"), confiner.BoundingShape2D);
        foreach (string room in new[] { "Storage", "Corridor", "PaintRoom" })
        {
            GoTo(room);
            Assert.Same(Find<PolygonCollider2D>(room), confiner.BoundingShape2D);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheWhiteShirtDyedBlueKeepsTheBlueGhostOff()
    {
        Use("WhiteShirt");
        Assert.Equal("Вы нашли рубашку", Note);
        Assert.Equal("EmmaWhiteShirt", Skin);
        Use("Solvent");
        Assert.Equal(new[] { "Solvent" }, Slots());
        // The dried paint takes the solvent: PaintDry plays and the solvent leaves the inventory.
        Use("DriedPaint");
        Assert.Contains("PaintDry", AudioDevice.Played);
        Assert.Equal("Предмет \"Растворитель\" удалён из инвентаря", Note);
        Assert.Empty(Slots());

        Use("BluePaint");
        Assert.Equal("Цвет рубашки теперь синий", Note);
        Assert.Equal("EmmaBlueShirt", Skin);
        // With the blue skin the ghost's touch costs no heart.
        MeetBlueGhost();
        Assert.Equal(3, Hearts());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AWrongAnimalStartsANewOrderFromItsFirstAnimal()
    {
        Use("BoyGame");
        string[] order = Order();
        ClickAnimal(order[0]);
        // order[2] where order[1] is expected counts as wrong; no item is given, and the rules
        // text carries a new order for the retry.
        ClickAnimal(order[2]);
        Assert.Equal("Неправильно! Попробуй ещё раз с начала.", Note);
        Assert.Empty(Slots());
        Repeat(Order());
        Assert.Equal(new[] { "DeflatedBalloon" }, Slots());
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("CodeDoor")]
    [InlineData("ServiceDoor")]
    public void ALockedDoorSaysSoAndLeavesThePlayerWhereSheStands(string door)
    {
        // The refused door leaves the player at the door's own position, x and y to three
        // decimals.
        Use(door);
        Assert.Equal("Дверь заперта", Note);
        AssertPlayerAt(door);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReloadWithoutABatteryIsRefused()
    {
        Press(Controls.Flash);
        // 3 s on, then 1.1 s more after the refused reload: a fill below 0.7 shows the charge kept
        // draining instead of being refilled.
        Engine.Run(3f);
        Press(Controls.Reload);
        Assert.Equal("Предмета \"Батарейка\" нет в инвентаре", Note);
        // The charge keeps running down from where it was.
        Engine.Run(1.1f);
        Assert.True(Find<Image>("FlashlightCharge").fillAmount < 0.7f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaintIsRefusedWithoutTheWhiteShirtSoTheBlueGhostStillHurts()
    {
        Use("BluePaint");
        // Without the white shirt the paint shows no hint, stays in the world, raises no
        // notification and leaves no skin asset.
        Assert.False(Shown("Hint"));
        Assert.True(Shown("BluePaint"));
        Assert.False(Shown("NotificationPanel"));
        Assert.Null(Skin);
        MeetBlueGhost();
        // Without the blue shirt the ghost takes one heart.
        Assert.Equal(2, Hearts());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The sprites of the inventory bar's slots, left to right.</summary>
    private static string[] Slots() =>
        Find("InventoryBar").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name).ToArray();

    /// <summary>
    /// Counts full heart images, from 0 to 3.
    /// </summary>
    private static int Hearts() =>
        Enumerable.Range(1, 3).Count(i => Find<Image>("Heart" + i).sprite.name == "HeartFull");

    /// <summary>
    /// null while the player's SpriteLibrary holds no asset.
    /// </summary>
    private static string Skin => Player.GetComponent<SpriteLibrary>().spriteLibraryAsset?.name;

    /// <summary>
    /// Compares x and y only, to three decimals; z is not checked.
    /// </summary>
    private static void AssertPlayerAt(string name)
    {
        Vector3 at = Find(name).transform.position;
        Assert.Equal(at.x, Player.transform.position.x, 3);
        Assert.Equal(at.y, Player.transform.position.y, 3);
    }

    /// <summary>The animals as the rules text tells them.</summary>
    private static string[] Order() =>
        Text("AnimalRulesText").Split(':')[1].Split(',').Select(a => a.Trim()).ToArray();

    /// <summary>Clicks the button labelled with the animal.</summary>
    private static void ClickAnimal(string animal) =>
        Click(new[] { "Cat", "Dog", "Cow", "Duck" }.First(b => Text(b + "Label") == animal));

    /// <summary>Clicks the animals in order; each but the last is told back as right.</summary>
    private static void Repeat(string[] order)
    {
        foreach (string animal in order)
        {
            ClickAnimal(animal);
            // The last animal completes the game and is answered with the balloon notice instead,
            // as the first test shows.
            if (animal != order[^1])
            {
                Assert.Equal("Верно: " + animal, Note);
            }
        }
    }

    /// <summary>The toy each memory slot shows, as an index into Toys (-1 for none).</summary>
    private static int[] ShownToys() =>
        Enumerable.Range(1, 5).Select(s => Array.FindIndex(Toys, t => Find("Slot" + s + t).activeSelf)).ToArray();

    /// <summary>The electrical panel calls the blue ghost; the player closes it and walks into the ghost.</summary>
    private static void MeetBlueGhost()
    {
        Use("ElectricalPanel");
        Press(Controls.Interact);
        GoTo("BlueGhost");
    }
}
