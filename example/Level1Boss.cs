/*
 * Builds floor 3 and the boss fight, then wires them together. BuildFloor3 makes the rooms, the
 * warded area with its shield panel, the office dialogues that feed CheckEnd and affinity, and the
 * boss door. BuildEndings then places the final door and four ending dialogues around the
 * AfterBoss point. BuildBoss creates the boss with its senses, health, syringe template and
 * behaviour tree, then fills MoveMainCharacter with the objects it switches between. The boss
 * door's dialogue calls MoveToBossRoom and shows the final door, whose dialogue turns on the
 * endings; each ending dialogue opens the end screen.
 */
using System.Collections.Generic;
using Boss.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static partial class Level1
{
    /// <summary>
    /// mover and afterBoss are set in BuildFloor3 and used in BuildBoss, so BuildBoss must run
    /// after it. finalDoor is read inside dialogue lambdas when they run.
    /// </summary>
    private static MoveMainCharacter mover;
    private static GameObject finalDoor;
    private static Transform afterBoss;

    /// <summary>
    /// Floor 3: the wards behind the electro shield, the office with what the endings need, the boss hall.
    /// </summary>
    private static void BuildFloor3()
    {
        Room("ElevatorHall3", 72, 60);
        // Starts the doctor goal in the floor 3 elevator hall. The DoctorZone in the boss room
        // completes the same goal id.
        Make.Add<ZoneStartGoal>(Zone("GoalDoctor", 74, 60, 2, 2), ("goalId", "doctor"), ("goalDescription", "Найти доктора"));
        BuildWards();

        Room("Office", 30, 60);
        var checkEnd = Make.Add<CheckEnd>(Make.Obj("CheckEnd", null, 30, 57));
        // bomb and instrustion take the values of the explosive and instruction fields at this
        // moment. CheckOne and CheckTwo are then called by the two dialogues below.
        checkEnd.bomb = explosive;
        checkEnd.instrustion = instruction;
        // The variable is declared first so the lambda can capture it. The lambda runs only when
        // the dialogue ends, by which time Talk has returned and patient holds the trigger. The
        // end calls run in order: add 20 affinity, call CheckOne, then disable this trigger.
        DialogueTrigger patient = null;
        patient = Talk<DialogueTrigger>("Patient", 27, 60, "Пациентка",
            new[] { "Доктор прячет взрывчатку в подвале.", "Вот она, и инструкция к ней. Сожги это место." },
            () => affinity.AddAffinity(20), checkEnd.CheckOne, () => patient.enabled = false);
        // Same pattern as the patient, ending in CheckTwo and disabling the recorder's own
        // trigger.
        DialogueTrigger recorder = null;
        recorder = Talk<DialogueTrigger>("TapeRecorder", 33, 60, "Запись доктора",
            new[] { "Эксперимент сорок семь.", "Души детей удерживаются в стенах больницы." },
            () => affinity.AddAffinity(20), checkEnd.CheckTwo, () => recorder.enabled = false);

        Room("BossHall", 16, 60);
        mover = Make.Add<MoveMainCharacter>(Make.Obj("BossTeleport", null, 16, 57));
        DialogueTrigger bossDoor = null;
        // When the dialogue ends, MoveToBossRoom runs first, then the final door is shown, then
        // this trigger is disabled. finalDoor is assigned later in BuildEndings, but it is read
        // only when this runs.
        bossDoor = Talk<DialogueTrigger>("BossDoor", 12, 60, "Эмма",
            new[] { "Из-за двери доносится голос доктора.", "Пути назад нет." },
            mover.MoveToBossRoom, () => finalDoor.SetActive(true), () => bossDoor.enabled = false);
        // The endings are placed relative to this point: at (18, 60), the endings object goes to
        // (18, 57), and the final door and ending spots sit on the point itself.
        afterBoss = Make.Obj("AfterBoss", null, 18, 60).transform;
        BuildEndings(afterBoss.position);
    }

    /// <summary>
    /// Three wards in a row; the panel's buttons open their doors, two at most, showing the items and ghosts inside.
    /// </summary>
    private static void BuildWards()
    {
        // Wider than a standard room: 26 x 12 centred on x 51, covering x from 38 to 64. That
        // spans the three wards and the panel at x 62.
        Room("WardHall", 51, 60, 26, 12);
        GameObject window = Make.Obj("ElectroWindow", canvas, active: false);
        var shield = Make.Add<ElectroShield>(window);
        var buttons = new List<ElectroButton>();
        var on = new List<Sprite>();
        var off = new List<Sprite>();
        var doors = new List<DoorWard>();
        var points = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            // Copied on each pass because the lambda would otherwise capture the loop variable i,
            // which is 3 by the time any button is clicked.
            int index = i;
            on.Add(Make.Sprite("ShieldButtonOn" + (i + 1)));
            off.Add(Make.Sprite("ShieldButtonOff" + (i + 1)));
            Button button = Make.Button("ShieldButton" + (i + 1), window.transform, () => shield.PressButton(index));
            // Each button starts on its off sprite and is recorded as inactive, so index i means
            // the same ward in buttons, on, off and doors.
            button.GetComponent<Image>().sprite = off[i];
            buttons.Add(new ElectroButton { ButtonImage = button.GetComponent<Image>(), ButtonIsActive = false });

            // The wards sit 6 apart, at x = 44, 50 and 56. Each ward's ghost point is 3 above its
            // door.
            float x = 44 + 6 * i;
            points.Add(Make.Obj("WardPoint" + (i + 1), null, x, 63).transform);
            var door = Make.Add<SpriteRenderer>(Make.Obj("WardDoor" + (i + 1), null, x, 60));
            door.sprite = Make.Sprite("WardDoorClosed");
            doors.Add(new DoorWard { DoorSprite = door });
        }
        // Only wards 0 and 1 get a ghost, each created inactive at its point. TriggerGhost
        // receives both through WardZone, which spans all three wards.
        var ghosts = new List<WardGhost> { WardGhostAt("WardGhost1", points[0]), WardGhostAt("WardGhost2", points[1]) };
        Make.Add<TriggerGhost>(Zone("WardZone", 50, 62, 16, 8), ("ghosts", ghosts));

        Inspector.Set(shield, "buttonsOn", on);
        Inspector.Set(shield, "buttonsOff", off);
        Inspector.Set(shield, "buttons", buttons);
        Inspector.Set(shield, "doorIsClose", Make.Sprite("WardDoorClosed"));
        Inspector.Set(shield, "doorIsOpen", Make.Sprite("WardDoorOpen"));
        Inspector.Set(shield, "doors", doors);
        // There is one entry per ward by index: the note in ward 0, nothing in ward 1 and the
        // battery in ward 2. Both items start inactive, 5 above their doors.
        Inspector.Set(shield, "itemsInWards", new List<GameObject>
        {
            Note("WardNote", 44, 65, active: false), null, Pickup<Battery>("WardBattery", 56, 65, false).gameObject
        });
        // NumberWard uses the same zero-based ward index as buttons, doors and itemsInWards.
        Inspector.Set(shield, "ghosts", new List<GhostInWard>
        {
            new GhostInWard { NumberWard = 0, GhostObject = ghosts[0].gameObject },
            new GhostInWard { NumberWard = 1, GhostObject = ghosts[1].gameObject }
        });
        shield.ghostPoints = points;
        // The panel spot, at the hall's right end, is linked to the hidden window that holds the
        // three buttons.
        Make.Add<ElectroInteract>(Spot("ElectroPanel", 62, 56), ("electroshieldWindowObject", window));
    }

    private static WardGhost WardGhostAt(string name, Transform point)
    {
        // The ghost is placed at the point's world position, not parented to it, and starts
        // inactive. A width of 0.8 gives a circle of radius 0.4.
        GameObject ghost = Make.Obj(name, null, point.position.x, point.position.y, active: false);
        Make.Trigger<CircleCollider2D>(ghost, 0.8f, 0.8f);
        return Make.Add<WardGhost>(ghost);
    }

    /// <summary>
    /// After the boss the final door turns on the endings; the chosen ending's dialogue ends on the end screen.
    /// </summary>
    private static void BuildEndings(Vector3 at)
    {
        GameObject endScreen = Make.Obj("EndScreen", canvas, active: false);
        TMP_Text endText = Make.Text("EndText", endScreen.transform);
        Make.Label(Make.Button("EndQuit", endScreen.transform, pause.QuitGame), "Выйти");

        // Hidden until the final door's dialogue ends, 3 below the given point.
        GameObject endings = Make.Obj("Endings", null, at.x, at.y - 3, active: false);
        string[][] lines =
        {
            new[] { "Ты нашла взрывчатку и инструкцию.", "Сожги это место. Освободи их всех." },
            new[] { "Ты знаешь про эксперимент.", "Тогда останься со мной навсегда." },
            new[] { "Уходи, пока можешь.", "Но эта больница не отпустит тебя." },
            new[] { "Беги, девочка.", "Тени пойдут за тобой." }
        };
        var dialogues = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // All four ending spots share one position and start inactive. Each one's dialogue
            // ends by opening the end screen, and Endings receives them in order from one to four.
            dialogues[i] = Spot("EndingDialogue" + (i + 1), at.x, at.y, false);
            Talk<DialogueTrigger>(dialogues[i], "Доктор", lines[i], () => endScreen.SetActive(true));
        }
        Make.Add<Endings>(endings, ("bossDialogueOne", dialogues[0]), ("bossDialogueTwo", dialogues[1]),
            ("bossDialogueThree", dialogues[2]), ("bossDialogueFour", dialogues[3]), ("endText", endText));

        // The final door's dialogue ends by turning on the endings and hiding the door itself. The
        // door is deactivated right after creation, and the boss door's dialogue is what shows it.
        finalDoor = Talk<DialogueTrigger>("FinalDoor", at.x, at.y, "Эмма", new[] { "Доктор повержен.", "Пора уходить отсюда." },
            () => endings.SetActive(true), () => finalDoor.SetActive(false)).gameObject;
        finalDoor.SetActive(false);
    }

    /// <summary>
    /// The boss room: the arena is the room's polygon; the boss, its bar, the attack and the hearts-to-bar swap
    /// are turned on by MoveMainCharacter.
    /// </summary>
    private static void BuildBoss()
    {
        // The room's polygon doubles as the arena, passed to the tree as area. The entry point is
        // 4 left of the room centre, inside its 12 x 12 bounds.
        GameObject room = Room("BossRoom", 0, 90);
        Transform entry = Make.Obj("BossRoomEntry", null, -4, 90).transform;
        Make.Add<ZoneCompleteGoal>(Zone("DoctorZone", -4, 90, 2, 2), ("goalId", "doctor"));

        // The boss starts inactive, 3 right of the centre and 7 units from the entry point.
        GameObject boss = Make.Obj("Boss", null, 3, 90, active: false);
        var sprite = Make.Add<SpriteRenderer>(boss);
        sprite.sprite = Make.Sprite("Doctor");
        var animator = Make.Add<Animator>(boss);
        animator.AddClip("Rage", "Rage", 1f);
        animator.AddClip("IsMeleeAttack", "IsMeleeAttack", 0.5f);
        Make.Trigger<BoxCollider2D>(boss, 1f, 1f);
        // Three radii in world units, nested as 1.2 < 6 < 8.
        var senses = Make.Add<BossSensesController>(boss,
            ("triggerRadius", 8f), ("meleeAttackRadius", 1.2f), ("rangedAttackRadius", 6f));
        GameObject bossBar = Make.Obj("BossHealthBar", hud, active: false);
        var health = Make.Add<BossHealthController>(boss,
            ("maxHealth", 6f), ("healthBarFill", Make.Image("BossHealthFill", bossBar.transform)));

        // A template under the inactive Prefabs root, passed to the tree as syringePrefab.
        GameObject syringe = Make.Obj("Syringe", prefabs);
        Make.Add<SpriteRenderer>(syringe).sprite = Make.Sprite("Syringe");
        Make.Trigger<BoxCollider2D>(syringe, 0.3f, 0.6f);
        Make.Add<SyringeController>(syringe);

        var tree = Make.Add<BossBehaviorTree>(boss, ("bossSensesController", senses), ("bossHealthController", health),
            ("spriteRenderer", sprite), ("animator", animator), ("target", player),
            ("area", room.GetComponent<PolygonCollider2D>()), ("syringePrefab", syringe),
            ("meleeDamage", 1f), ("rangeDamage", 1f), ("speed", 1f));
        // The tree exists from the boss's Start, so its debug view lives with the boss and writes to the debug panel.
        Make.Add<BossBehaviorTreeDebugUI>(Make.Obj("BossDebugView", boss.transform),
            ("bossBehaviorTree", tree), ("debugText", debugText));

        // This wiring needs objects from every earlier step: attackController, attack and
        // attackBars from BuildPlayer, hearts and healthBar from BuildManagers, fade from
        // BuildPanels, and mover and afterBoss from BuildFloor3.
        Inspector.Set(attackController, "target", boss.transform);
        Inspector.Set(mover, "attackController", attack);
        Inspector.Set(mover, "attackList", attackBars);
        Inspector.Set(mover, "boss", boss);
        Inspector.Set(mover, "healthController", hearts);
        Inspector.Set(mover, "healthProgressBarController", healthBar);
        Inspector.Set(mover, "healthBossProgressBarController", bossBar);
        Inspector.Set(mover, "mainCharacter", player);
        Inspector.Set(mover, "bossRoom", entry);
        // bossRoom receives the entry point inside the arena, and gameRoom receives the AfterBoss
        // point on floor 3.
        Inspector.Set(mover, "gameRoom", afterBoss);
        Inspector.Set(mover, "fadeTransition", fade);
    }
}
