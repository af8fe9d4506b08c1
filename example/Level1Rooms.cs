/*
 * Lays out floors 1 and 2 of Level1 as objects at fixed coordinates: floor 1 runs along y = 0 and
 * floor 2 along y = 30. Most room centres sit 14 apart on x (16, 30, 44, 58 and 72 on both
 * floors), and both elevator halls share x = 72. Components are attached through Make.Add with
 * name–value pairs for their fields. Objects kept in the static fields stay reachable after
 * building, and several of them start inactive. The dialogue lambdas raise the player's affinity
 * through the shared affinity field.
 */
using UnityEngine;
using Make = Build;

public static partial class Level1
{
    /// <summary>
    /// Filled by BuildFloor1 and BuildFloor2; each stays null until the method that sets it has
    /// run.
    /// </summary>
    private static GameObject blueGhost;
    private static GameObject explosive;
    private static GameObject instruction;
    private static GameObject photo;
    private static GameObject goodNpc;
    private static GameObject boyDialogue;
    private static GameObject basementNote;
    private static Transform archiveEntry;
    private static Transform boilerEntry;

    /// <summary>
    /// Floor 1: lobby, storage, the red ghost's corridor (its passes are fixed around y = 3.13),
    /// the electrical room, the code room, the key room, the boiler room, the elevator hall.
    /// </summary>
    private static void BuildFloor1()
    {
        Room("Lobby", -40, 0);
        // Its goalId read_note is the same id that Note1 passes below as its associatedGoalId.
        Make.Add<ZoneStartGoal>(Zone("GoalStart", -40, 0, 2, 2),
            ("goalId", "read_note"), ("goalDescription", "Прочитать записку"));
        Make.Add<SurfaceIdentifier>(Zone("TileFloor", -36.25f, 0, 4.5f, 12),
            ("type", Surface("Tile", "FootstepsTile", null)));
        Note("Note1", -43, 3, "read_note");
        GameObject wardrobe = Spot("Wardrobe", -43, -3);
        Make.Add<CoverObject>(wardrobe, ("coverSprite", Make.Sprite("WardrobeClosed")),
            ("coverSound", Make.Clip("WardrobeClose")), ("uncoverSound", Make.Clip("WardrobeOpen")));
        // The renderer shows the open wardrobe, while CoverObject keeps the closed sprite
        // separately as coverSprite.
        wardrobe.GetComponent<SpriteRenderer>().sprite = Make.Sprite("Wardrobe");

        Room("Storage", -26, 0);
        Make.Add<SurfaceIdentifier>(Zone("WoodFloor", -26, 0, 12, 12),
            ("type", Surface("Wood", "FootstepsWood", "FootstepsWoodRun")));
        Make.Add<ZoneStartGoal>(Zone("GoalGenerator", -30, 0, 2, 2),
            ("goalId", "generator"), ("goalDescription", "Найти канистру и запустить генератор"));
        Pickup<Canister>("Canister", -29, 3);
        Pickup<Battery>("Battery", -26, 3);
        Pickup<InteractPicklock>("Picklock", -23, 3);
        Pickup<SolventInteract>("Solvent", -29, -3);
        // Only the GameObjects of the instruction and the explosive are kept, taken from the
        // returned components.
        instruction = Pickup<Instruction>("Instruction", -26, -3).gameObject;
        explosive = Pickup<ExplosiveInteract>("Explosive", -23, -3).gameObject;
        Make.Add<RobeChanger>(Spot("WhiteShirt", -21, 0), ("robeType", RobeTypes.White));

        // The corridor is the only room given an explicit size, 14 by 10, centred at (2, 1), and
        // its concrete zone repeats those bounds.
        Room("Corridor", 2, 1, 14, 10);
        // The detector keeps the last floor it entered, so the corridor names its floor.
        Make.Add<SurfaceIdentifier>(Zone("ConcreteFloor", 2, 1, 14, 10), ("type", concrete));
        // The ghost, its spawner and CorridorMiddle share y = 3.13. The ghost is built first
        // because the spawner receives its RedGhost component as redGhost.
        GameObject red = Make.Obj("RedGhost", null, 0.64f, 3.13f);
        Make.Trigger<EdgeCollider2D>(red, 0, 1);
        RedGhost redGhost = Make.Add<RedGhost>(red);
        GameObject spawner = Make.Obj("RedGhostSpawner", null, -3.5f, 3.13f);
        Make.Trigger<EdgeCollider2D>(spawner, 0, 3);
        Make.Add<RedGhostSpawner>(spawner, ("redGhost", redGhost));
        // CorridorMiddle carries no components: it is a named point, like ArchiveEntry and
        // BoilerEntry, which the console goto command can reach by name.
        Make.Obj("CorridorMiddle", null, 3, 3.13f);
        Make.Add<ZoneNotification>(Zone("WhisperZone", 3, -2, 2, 2),
            ("notificationText", "Из палат доносится шёпот..."));

        Room("ElectricalRoom", 16, 0);
        // The blue ghost is created inactive at the centre of the electrical room.
        blueGhost = Make.Obj("BlueGhost", null, 16, 0, active: false);
        Make.Trigger<CircleCollider2D>(blueGhost, 0.8f, 0.8f);
        Make.Add<BlueGhost>(blueGhost);

        Room("CodeRoom", 30, 0);
        Make.Add<ZoneNotification>(Zone("CodeHint", 26, 0, 2, 2),
            ("notificationText", "На стене нацарапано: 2019"));

        Room("KeyRoom", 44, 0);
        archiveEntry = Make.Obj("ArchiveEntry", null, 40, 0).transform;
        Note("Note2", 43, 3);
        // The trigger is declared null first because a lambda can't read a local inside that
        // local's own initializer. The last lambda reads nurse when it runs, after Talk's return
        // has been assigned. The same pattern is used for npc and boy.
        DialogueTrigger nurse = null;
        nurse = Talk<DialogueTrigger>("Nurse", 46, 0, "Медсестра",
            new[] { "Ты не должна здесь быть, девочка.", "Ключ лежит рядом со мной. Возьми его.", "И берегись доктора." },
            () => affinity.AddAffinity(10), () => nurse.enabled = false);
        // Links the room key pickup to the nurse's trigger through the member named
        // dialogueTrigger.
        Inspector.Set(Pickup<InteractKeyRoom>("RoomKey", 46, -3), "dialogueTrigger", nurse);

        GameObject boiler = Room("BoilerRoom", 58, 0);
        // Only the boiler room sets stopMainAmbient; the chapel's RoomSound leaves it unset. The
        // room's AudioSource then loops BoilerHum.
        Make.Add<RoomSound>(boiler, ("stopMainAmbient", true));
        var hum = boiler.GetComponent<AudioSource>();
        hum.clip = Make.Clip("BoilerHum");
        hum.loop = true;
        boilerEntry = Make.Obj("BoilerEntry", null, 58, 0).transform;

        Room("ElevatorHall1", 72, 0);
    }

    /// <summary>
    /// Floor 2: the playroom (memory puzzle), the boy's room, the paint room, the chapel.
    /// </summary>
    private static void BuildFloor2()
    {
        Room("ElevatorHall2", 72, 30);

        Room("Playroom", 58, 30);
        photo = Pickup<Pictures>("Photo", 61, 30, false).gameObject;
        DialogueTrigger npc = null;
        npc = Talk<DialogueTrigger>("GoodNPC", 58, 30, "Мальчик-призрак",
            new[] { "Поиграй со мной за столом!", "Если выиграешь, я отдам тебе ключ." },
            () => affinity.AddAffinity(20), () => npc.enabled = false);
        goodNpc = npc.gameObject;

        Room("BoyRoom", 44, 30);
        DialogueTrigger boy = null;
        // Spot's fourth argument is the active flag, as Note shows, so this object and its
        // dialogue start inactive; boyDialogue keeps the handle.
        boy = Talk<DialogueTrigger>(Spot("BoyDialogue", 41, 30, false), "Мальчик",
            new[] { "Мой шарик! Ты его надула!", "Спасибо. Доктор забрал у меня всё, а ты вернула мне радость." },
            () => affinity.AddAffinity(30), () => boy.enabled = false);
        boyDialogue = boy.gameObject;
        // The basement note starts inactive and is handed to the gas valve's Scripts component as
        // objectActivate.
        basementNote = Note("BasementNote", 47, 33, active: false);
        Make.Add<Scripts>(Spot("GasValve", 47, 30), ("objectActivate", basementNote));

        Room("PaintRoom", 30, 30);
        GameObject driedPaint = Spot("DriedPaint", 27, 30);
        Make.Add<DyeInteract>(driedPaint);
        // The dried paint carries both DyeInteract and a DyeDialogueTrigger, and this Talk call
        // passes no end actions.
        Talk<DyeDialogueTrigger>(driedPaint, "Эмма", new[] { "Краска засохла.", "Нужен растворитель." });
        Make.Add<RobePaint>(Spot("BluePaint", 33, 30), ("robeType", RobeTypes.Blue));

        GameObject chapel = Room("Chapel", 16, 30);
        Make.Add<RoomSound>(chapel);
        var choir = chapel.GetComponent<AudioSource>();
        choir.clip = Make.Clip("ChoirLoop");
        choir.loop = true;
    }

    /// <summary>
    /// The note's sprite is looked up by the note's own name. The default empty goalId leaves Note2
    /// and BasementNote with no goal, and active false makes a note start hidden.
    /// </summary>
    private static GameObject Note(string name, float x, float y, string goalId = "", bool active = true)
    {
        GameObject note = Spot(name, x, y, active);
        Make.Add<InteractObject>(note, ("objectSprite", Make.Sprite(name)),
            ("interactSound", Make.Clip("PaperRustle")), ("associatedGoalId", goalId));
        return note;
    }
}
