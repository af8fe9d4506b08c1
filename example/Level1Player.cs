/*
 * Builds the player character and its attack. BuildPlayer places the player on the lobby spawn
 * with physics, animation, a 0.5 x 0.5 trigger, surface-based footsteps, movement, robe skins, a
 * flashlight with its HUD charge bar and an interaction detector. It then calls BuildAttack with
 * the same Animator. BuildAttack makes the hidden attack child, its three cooldown bars, and three
 * animation clips whose timed calls switch the hitbox and the attack type. Later steps read the
 * fields set here: the panels use movement, and the boss builder uses player and the attack parts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D.Animation;
using UnityEngine.UI;
using Make = Build;

public static partial class Level1
{
    private static GameObject player;
    private static MainCharacterMovement movement;
    private static GameObject attack;
    private static AttackController attackController;
    private static GameObject attackBars;
    private static GameObject hearts;
    private static GameObject healthBar;
    private static PauseMenu pause;
    private static SurfaceType concrete;

    /// <summary>
    /// The player at Spawn in the lobby, with the detector and the attack as children.
    /// </summary>
    private static void BuildPlayer()
    {
        Make.Obj("Spawn", null, -40, 0);
        // Tagged Player and placed on Spawn at -40, 0.
        player = Make.Obj("Player", null, -40, 0, "Player");
        Make.Add<Rigidbody2D>(player);
        var animator = Make.Add<Animator>(player);
        Make.Trigger<BoxCollider2D>(player, 0.5f, 0.5f);

        var surfaces = Make.Add<SurfaceDetector>(player);
        // Concrete is the default surface, with its walking and running clips cached under their
        // names.
        concrete = Surface("Concrete", "FootstepsConcrete", "FootstepsConcreteRun");
        var footsteps = Make.Add<FootstepController>(player, ("defaultSurface", concrete), ("detector", surfaces));
        movement = Make.Add<MainCharacterMovement>(player, ("movement", Controls.Ref(Controls.Move)),
            ("sprint", Controls.Ref(Controls.Sprint)), ("footsteps", footsteps));
        Make.Add<CheckRoomChanged>(player);

        Make.Add<SpriteLibrary>(player);
        Make.Add<SkinChanger>(player, ("skinEntries", new List<RobeSkinEntry>
        {
            Skin(RobeTypes.None, "EmmaNightgown"), Skin(RobeTypes.White, "EmmaWhiteShirt"), Skin(RobeTypes.Blue, "EmmaBlueShirt")
        }));
        player.GetComponent<SpriteRenderer>().sprite = Make.Sprite("Emma");

        GameObject pivot = Make.Obj("FlashlightPivot", player.transform);
        // The beam sits 1 unit out from the pivot and starts hidden, as does the charge bar on the
        // HUD.
        GameObject beam = Make.Obj("Beam", pivot.transform, 0, 1, active: false);
        GameObject bar = Make.Obj("FlashlightBar", hud, active: false);
        Make.Add<Flashlight>(player, ("onFlash", Controls.Ref(Controls.Flash)),
            ("reloadFlash", Controls.Ref(Controls.Reload)), ("pointRotateFlashlight", pivot),
            ("objectFlashlight", beam), ("UIObjectFlashlight", bar),
            ("lineChargeFlashlight", Make.Image("FlashlightCharge", bar.transform)), ("valueDischarge", 10f));

        // A 1 x 1 trigger child, larger than the player's own 0.5 box. Its hint floats 0.8 above
        // it and starts hidden.
        GameObject detector = Make.Obj("Detector", player.transform);
        Make.Trigger<BoxCollider2D>(detector, 1f, 1f);
        Make.Add<InteractionDetector>(detector,
            ("hint", Make.Obj("Hint", detector.transform, 0, 0.8f, active: false)), ("mainCharacter", player));

        BuildAttack(animator);
    }

    /// <summary>
    /// The attack child, shown in the boss room: its clips switch the hitbox on and off and set the type.
    /// </summary>
    private static void BuildAttack(Animator animator)
    {
        // Both the attack child and its hitbox start off. The hitbox is enabled only by the clip
        // calls below.
        attack = Make.Obj("Attack", player.transform, active: false);
        var hitbox = Make.Trigger<BoxCollider2D>(attack, 1.5f, 1.5f);
        hitbox.enabled = false;
        attackBars = Make.Obj("AttackBars", hud, active: false);
        attackController = Make.Add<AttackController>(attack, ("animator", animator),
            ("lightCooldownProgressBar", Make.Image("LightCooldown", attackBars.transform)),
            ("heavyCooldownProgressBar", Make.Image("HeavyCooldown", attackBars.transform)),
            ("shockCooldownProgressBar", Make.Image("ShockCooldown", attackBars.transform)),
            ("spriteRenderer", player.GetComponent<SpriteRenderer>()));

        // Each switch sets Type before enabling the hitbox, so the type is already in place when
        // the hitbox goes live.
        System.Action damage = () =>
        {
            attackController.Type = AttackType.Damage;
            hitbox.enabled = true;
        };
        System.Action shock = () =>
        {
            attackController.Type = AttackType.Shock;
            hitbox.enabled = true;
        };
        System.Action off = () => hitbox.enabled = false;
        // A 0.4 s clip in which the hitbox is live from 0.05 to 0.3, 0.25 s in all.
        animator.AddClip("IsLightAttack", "AttackLightIdle", 0.4f, (0.05f, damage), (0.3f, off));
        // The heavy swing lands twice.
        animator.AddClip("IsHeavyAttack", "AttackHeavyIdle", 0.8f, (0.05f, damage), (0.3f, off), (0.5f, damage), (0.7f, off));
        // Same timing as the light clip, but the type is set to Shock.
        animator.AddClip("IsShockAttack", "AttackShockIdle", 0.4f, (0.05f, shock), (0.3f, off));
    }

    private static RobeSkinEntry Skin(RobeTypes robe, string name)
    {
        // An empty sprite library asset made in memory and named after the skin; RobeSkinEntry
        // pairs it with its robe type.
        var asset = ScriptableObject.CreateInstance<SpriteLibraryAsset>();
        asset.name = name;
        return new RobeSkinEntry { robeType = robe, sprite = asset };
    }
}
