// The names to type (goto NAME / click NAME) are listed by job in README.md.
using System.Collections.Generic;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
// Level1.Build hides the helpers' class name inside Level1.
using Make = Build;

/// <summary>
/// The game's level built in code: floor 1 along y = 0, floor 2 along y = 30, floor 3 along y = 60,
/// the boss room at y = 90; rooms of 12 x 12 along x, things in them at least 3 apart.
/// </summary>
public static partial class Level1
{
    /// <summary>
    /// Each name becomes one SoundGroup in BuildManagers, paired with the clip that Make.Clip
    /// caches under the same name. A sound requested by a name not listed here has no group in the
    /// library.
    /// </summary>
    private static readonly string[] SoundNames =
    {
        "Ambient", "BossMeleeAttack", "BossRage", "BossRangeAttack", "BossShock", "CanisterPickup",
        "CanisterPour", "ElevatorMovement", "FirstFloorLockScary", "FirstFloorLockShowPanel", "FlashlightOff",
        "FlashlightOn", "HeavyAttack", "ItemPickup", "LightAttack", "PaintDry", "TakeDamage"
    };

    /// <summary>
    /// These fields are shared by the partial builders. Each is set by one build step and read by
    /// later ones, which is why Build calls the steps in a fixed order.
    /// </summary>
    private static Transform canvas;
    private static Transform hud;
    private static Transform prefabs;
    private static Transform items;
    private static Animator fade;
    private static GameObject virtualCamera;
    private static TMP_Text debugText;
    private static AffinityService affinity;

    /// <summary>
    /// The order matters. BuildPanels reads player and movement, so BuildPlayer comes first.
    /// BuildPuzzles reads fade and virtualCamera from BuildPanels. BuildBoss wires mover and
    /// afterBoss from BuildFloor3 and the attack parts from BuildPlayer. Running a step before the
    /// one that fills its fields hands nulls to the components.
    /// </summary>
    public static void Build()
    {
        canvas = Make.Obj("Canvas").transform;
        hud = Make.Obj("HUD", canvas).transform;
        // Prefabs and Items start inactive, so templates and code-only items placed under them
        // stay hidden while still existing for the components that reference them.
        prefabs = Make.Obj("Prefabs", active: false).transform;
        items = Make.Obj("Items", active: false).transform;

        BuildManagers();
        BuildPlayer();
        BuildPanels();
        BuildFloor1();
        BuildFloor2();
        BuildPuzzles();
        BuildFloor3();
        BuildBoss();
    }

    private static void BuildManagers()
    {
        var groups = new SoundGroup[SoundNames.Length];
        for (int i = 0; i < groups.Length; i++)
        {
            // Make.Clip returns the cached clip when it has seen the name before, so each sound
            // name maps to a single clip for the whole level.
            groups[i] = new SoundGroup { name = SoundNames[i], audioClip = Make.Clip(SoundNames[i]) };
        }
        GameObject sound = Make.Obj("Sound");
        Make.Add<SoundLibrary>(sound, ("soundGroups", groups));
        Make.Add<SoundService>(sound);

        GameObject input = Make.Obj("Input");
        Make.Add<InputService>(input);
        // Only six actions are listed here. Move, Sprint, Flash, Reload, Journal, CloseJournal and
        // Pause are handed to their own components as references instead.
        Make.Add<PlayerInput>(input, ("actions", new List<InputAction>
        {
            Controls.Interact, Controls.DialogueNext, Controls.LightAttack, Controls.HeavyAttack,
            Controls.ShockAttack, Controls.DebugMenuTrigger
        }));

        Make.Add<NotificationManager>(Make.Obj("Notifications"));
        Make.Add<QuestManager>(Make.Obj("Quests"));
        // Both panels start hidden. InformationManager receives each panel together with the text
        // created under it.
        GameObject goalPanel = Make.Obj("GoalPanel", hud, active: false);
        GameObject notificationPanel = Make.Obj("NotificationPanel", hud, active: false);
        Make.Add<InformationManager>(Make.Obj("Information"),
            ("goalText", Make.Text("GoalText", goalPanel.transform)), ("goalPanel", goalPanel),
            ("notificationText", Make.Text("NotificationText", notificationPanel.transform)),
            ("notificationPanel", notificationPanel));

        // Three Heart images are created below, the same count as this maxHealth of 3, and all of
        // them start on the full sprite.
        Make.Add<HealthService>(Make.Obj("Health"), ("maxHealth", 3f));
        hearts = Make.Obj("Hearts", hud);
        for (int i = 1; i <= 3; i++)
        {
            Make.Image("Heart" + i, hearts.transform, Make.Sprite("HeartFull"));
        }
        Make.Add<HealthUI>(hearts, ("displayMode", HealthDisplayMode.Hearts),
            ("fullHeart", Make.Sprite("HeartFull")), ("emptyHeart", Make.Sprite("HeartEmpty")));
        // The bar form starts inactive. It and hearts are kept in fields because BuildBoss hands
        // both to MoveMainCharacter.
        healthBar = Make.Obj("HealthBar", hud, active: false);
        Make.Add<HealthUI>(healthBar, ("displayMode", HealthDisplayMode.ProgressBar),
            ("progressBarFill", Make.Image("HealthBarFill", healthBar.transform)));

        // The slot is a template under the inactive Prefabs root, so it stays hidden. Inventory
        // receives it as the prefab and the HUD's InventoryBar as the parent for new slots.
        GameObject slot = Make.Image("InventorySlot", prefabs).gameObject;
        Make.Add<Inventory>(Make.Obj("Inventory"),
            ("parentForSlot", Make.Obj("InventoryBar", hud).transform), ("prefabInventoryItem", slot));

        // Kept in a field so the floor 3 dialogues can add affinity when they end.
        affinity = Make.Add<AffinityService>(Make.Obj("Affinity"));
    }

    /// <summary>
    /// The screens over the game: note viewer, journal, dialogue, pause, debug, fade, and the cameras.
    /// </summary>
    private static void BuildPanels()
    {
        GameObject viewer = Make.Obj("NoteViewer", canvas);
        GameObject noteImage = Make.Image("NoteImage", viewer.transform).gameObject;
        // The note image starts hidden. CloseNote is created under it, so the button appears and
        // disappears together with the note.
        noteImage.SetActive(false);
        var notes = Make.Add<InteractObjectService>(viewer, ("objectUI", noteImage));
        // The lambda reads the movement field at click time, so it re-enables whatever component
        // BuildPlayer stored there.
        Make.Button("CloseNote", noteImage.transform, () =>
        {
            notes.Close();
            movement.enabled = true;
        });

        GameObject journalWindow = Make.Obj("JournalWindow", canvas, active: false);
        Image journalNote = Make.Image("JournalNote", journalWindow.transform);
        // Only the Image component is disabled; its object stays active inside the window.
        journalNote.enabled = false;
        // This is the template for note list entries, kept under the inactive Prefabs root, with a
        // text child for its label.
        Button noteButton = Make.Button("NoteButton", prefabs);
        Make.Text("NoteButtonText", noteButton.transform);
        // The list is on the HUD, not in the window: ListNotes writes a new button's label through
        // GetComponentInChildren, which finds nothing under an inactive window.
        GameObject journal = Make.Obj("Journal");
        Make.Add<Journal>(journal, ("openJournal", Controls.Ref(Controls.Journal)),
            ("closeJournal", Controls.Ref(Controls.CloseJournal)), ("windowJournal", journalWindow));
        Make.Add<ListNotes>(journal,
            ("parentForButtons", Make.Obj("NoteList", hud).transform),
            ("prefabNoteButton", noteButton.gameObject), ("noteImage", journalNote));

        GameObject dialoguePanel = Make.Obj("DialoguePanel", canvas, active: false);
        Make.Add<DialogueManager>(Make.Obj("Dialogues"), ("dialoguePanel", dialoguePanel),
            ("speakerText", Make.Text("DialogueSpeaker", dialoguePanel.transform)),
            ("lineText", Make.Text("DialogueLine", dialoguePanel.transform)));

        GameObject pausePanel = Make.Obj("PauseMenu", canvas, active: false);
        // Unlike the CloseNote lambda, this passes movement's value now. BuildPlayer must already
        // have run, or the pause menu gets null.
        pause = Make.Add<PauseMenu>(Make.Obj("Pause"), ("pauseMenuUI", pausePanel),
            ("gameUI", hud.gameObject), ("journalUI", journalWindow),
            ("inputActionPause", Controls.Ref(Controls.Pause)), ("mainCharacterMovement", movement));
        Make.Label(Make.Button("Continue", pausePanel.transform, pause.ContinueGame), "Продолжить");
        Make.Label(Make.Button("PauseQuit", pausePanel.transform, pause.QuitGame), "Выйти");

        GameObject debugPanel = Make.Obj("DebugPanel", canvas, active: false);
        debugText = Make.Text("DebugTreeText", debugPanel.transform);
        Make.Add<DebugMenu>(Make.Obj("DebugMenu"), ("uiPanel", debugPanel));

        // The fade plays once as the level opens, as a scene's default state would.
        GameObject fadeObject = Make.Obj("Fade", canvas);
        var transition = Make.Add<Transition>(fadeObject);
        fade = Make.Add<Animator>(fadeObject);
        // Each pair gives a time within the one-second clip and the call made there:
        // StartTransition at 0 and EndTransition at 0.9. This same Animator is later handed to the
        // elevators and to MoveMainCharacter as their fade.
        fade.AddClip("Transition", "Fade", 1f, (0f, transition.StartTransition), (0.9f, transition.EndTransition));
        fade.SetTrigger("Transition");

        // The main, map and virtual cameras all start at -40, 0, the same point as Spawn and
        // Player.
        Make.Add<Camera>(Make.Obj("MainCamera", null, -40, 0, "MainCamera"));
        GameObject map = Make.Obj("MapCamera", null, -40, 0);
        // An orthographic size of 20 shows 40 world units vertically, which is more than three
        // 12-unit rooms stacked.
        Make.Add<Camera>(map, ("orthographicSize", 20f));
        Make.Add<MapCamera>(map, ("playerTransform", player.transform));
        // The confiner and CameraBounds sit on this virtual camera, which the elevators also
        // receive as cinemachineCamera.
        virtualCamera = Make.Obj("VirtualCamera", null, -40, 0);
        Make.Add<CinemachineConfiner2D>(virtualCamera);
        Make.Add<CameraBounds>(virtualCamera);
    }

    // Scene-building shorthands.

    /// <summary>
    /// A world object with a 1 x 1 trigger, the size of anything the player can stand at.
    /// </summary>
    private static GameObject Spot(string name, float x, float y, bool active = true)
    {
        // The 1 x 1 box is centred on (x, y). With active false, the object exists but neither
        // renders nor triggers until it is switched on.
        GameObject go = Make.Obj(name, null, x, y, active: active);
        Make.Trigger<BoxCollider2D>(go, 1f, 1f);
        return go;
    }

    /// <summary>
    /// A pickup: a spot with an item component showing its own sprite in the inventory.
    /// </summary>
    private static T Pickup<T>(string name, float x, float y, bool active = true) where T : Component
    {
        // The sprite is looked up by the pickup's own name, so a pickup named GasBottle shows the
        // GasBottle sprite.
        return Make.Add<T>(Spot(name, x, y, active), ("spriteInventory", Make.Sprite(name)));
    }

    /// <summary>
    /// An item that enters the inventory only through code, kept out of the world.
    /// </summary>
    private static T Item<T>(string name) where T : Component
    {
        // The item is parented under the inactive Items root and gets no collider, so nothing can
        // touch it in the world. Its sprite also comes from its name.
        return Make.Add<T>(Make.Obj(name, items), ("spriteInventory", Make.Sprite(name)));
    }

    private static GameObject Zone(string name, float x, float y, float w, float h)
    {
        // Unlike Spot, the box is w x h. For example, Zone("WardZone", 50, 62, 16, 8) covers x
        // from 42 to 58 and y from 58 to 66.
        GameObject go = Make.Obj(name, null, x, y);
        Make.Trigger<BoxCollider2D>(go, w, h);
        return go;
    }

    /// <summary>
    /// A room: a "BorderCamera" polygon trigger the camera is confined to.
    /// </summary>
    private static GameObject Room(string name, float x, float y, float w = 12f, float h = 12f)
    {
        // The polygon is the four corners of a w x h rectangle centred on (x, y). With the
        // defaults, Room("Office", 30, 60) spans x from 24 to 36 and y from 54 to 66.
        GameObject go = Make.Obj(name, null, x, y, "BorderCamera");
        Make.Trigger<PolygonCollider2D>(go, w, h);
        return go;
    }

    private static UnityEvent Event(params UnityAction[] calls)
    {
        // Listeners are added in argument order; with no arguments, the event has no listeners.
        var e = new UnityEvent();
        foreach (UnityAction call in calls)
        {
            e.AddListener(call);
        }
        return e;
    }

    private static T Talk<T>(string name, float x, float y, string speaker, string[] lines,
        params UnityAction[] onEnd) where T : DialogueTrigger
    {
        // Creates the 1 x 1 spot at (x, y) and then attaches the dialogue to it.
        return Talk<T>(Spot(name, x, y), speaker, lines, onEnd);
    }

    private static T Talk<T>(GameObject go, string speaker, string[] lines, params UnityAction[] onEnd)
        where T : DialogueTrigger
    {
        // The Dialogue asset is made in memory and named after its object. onEnd becomes the
        // onDialogueEnd event, with its calls added in the order given.
        var dialogue = ScriptableObject.CreateInstance<Dialogue>();
        dialogue.name = go.name;
        dialogue.speakerName = speaker;
        dialogue.lines = lines;
        return Make.Add<T>(go, ("dialogue", dialogue), ("onDialogueEnd", Event(onEnd)));
    }

    private static SurfaceType Surface(string name, string regular, string run)
    {
        var surface = ScriptableObject.CreateInstance<SurfaceType>();
        surface.name = name;
        surface.footstepsRegularSound = Make.Clip(regular);
        // A null run name leaves the run sound null rather than reaching Make.Clip, whose
        // Dictionary lookup throws on a null key.
        surface.footstepsRunSound = run != null ? Make.Clip(run) : null;
        return surface;
    }
}
