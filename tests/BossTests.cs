using System;
using System.Linq;
using AI.Scripts.BehaviorTree;
using AI.Scripts.BehaviorTree.Actions;
using AI.Scripts.BehaviorTree.Common;
using AI.Scripts.BehaviorTree.Composite;
using AI.Scripts.BehaviorTree.Nodes;
using Boss.Scripts;
using Boss.Scripts.AI.Actions;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// Jobs 17 and 18 in Level1's boss room: the boss at 3,90 with a trigger zone of 8 and melee range 1.2,
/// the entry at -4,90; the boss's and the player's health read off their bars.
/// </summary>
public class BossFightTests : World
{
    private static GameObject Boss => Find("Boss");

    private static Vector3 BossAt => Boss.transform.position;

    private static float Fill(string image) => Find<Image>(image).fillAmount;

    private static bool Moving => Boss.GetComponent<Animator>().GetBool("IsMoving");

    /// <summary>
    /// Through the boss door: its dialogue's end takes the player into the boss room; the player then
    /// stands at `at` before the boss's first frame.
    /// </summary>
    private static void EnterBossRoom(Vector3 at)
    {
        GoTo("BossDoor");
        Press(Controls.Interact);
        Press(Controls.DialogueNext);
        InputDevice.Press(Controls.DialogueNext);
        Engine.Step();
        Player.transform.position = at;
    }

    /// <summary>An attack key: the press, then time for the clip's hitbox to land.</summary>
    private static void Hit(InputAction attack, float after)
    {
        Press(attack);
        Engine.Run(after);
    }

    [Fact]
    public void FightFromTriggerZoneThroughStunToDefeat()
    {
        Random.InitState(17);
        EnterBossRoom(new Vector3(-5f, 95f, 0f));
        Engine.Run(1f);
        Assert.True(Shown("Boss") && Shown("BossHealthBar") && Shown("HealthBar") && Shown("AttackBars"));
        Assert.False(Shown("Hearts"));
        Assert.Equal(new Vector3(3f, 90f, 0f), BossAt);
        Assert.False(Moving);

        GoTo("BossRoomEntry");
        Engine.Run(0.4f);
        Assert.True(Moving);
        Assert.True(BossAt.x < 2.9f);

        // Within reach of the hitbox but not yet caught: the shock stops the chase.
        Player.transform.position = BossAt + Vector3.left;
        Hit(Controls.ShockAttack, 0.4f);
        Vector3 stunnedAt = BossAt;
        Assert.Equal(1, Heard("BossShock"));
        Assert.False(Moving);
        Assert.Equal(1f, Fill("BossHealthFill"));

        Hit(Controls.HeavyAttack, 0.8f);
        float step = (1f - Fill("BossHealthFill")) / 2f;
        Assert.True(step > 0f);
        for (int i = 3; i <= 4; i++)
        {
            Hit(Controls.LightAttack, 1.45f);
            Assert.Equal(1f - i * step, Fill("BossHealthFill"), 3);
        }
        // Four seconds stunned, a step from the player it was chasing.
        Assert.Equal(stunnedAt, BossAt);
        Assert.Equal(1f, Fill("HealthBarFill"));
        Assert.Equal(0, Heard("BossMeleeAttack"));

        // The stun ends, the boss rages (at or below 40 %) and strikes in melee range.
        Engine.Run(2.7f);
        Assert.Equal(1, Heard("BossRage"));
        Assert.Equal(1, Heard("BossMeleeAttack"));
        Assert.True(Fill("HealthBarFill") < 1f);

        // It dashed off and waits; the player follows it and hits until its bar is empty.
        Engine.Run(2.2f);
        for (int i = 0; i < 4 && Shown("Boss"); i++)
        {
            GoTo("Boss");
            Hit(Controls.LightAttack, 1.45f);
        }

        Assert.Equal(0f, Fill("BossHealthFill"));
        Assert.Equal(Find("AfterBoss").transform.position, Player.transform.position);
        Assert.False(Shown("Boss"));
        Assert.False(Shown("BossHealthBar"));
        Assert.False(Shown("AttackBars"));
        Assert.True(Shown("Hearts"));

        // Out of the boss room the attack keys do nothing.
        int lightAttacks = Heard("LightAttack");
        Hit(Controls.LightAttack, 0.1f);
        Assert.Equal(lightAttacks, Heard("LightAttack"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DebugPanelShowsTheTickedTreeInColour()
    {
        Assert.False(Shown("DebugPanel"));
        EnterBossRoom(Find("BossRoomEntry").transform.position);
        Press(Controls.DebugMenuTrigger);
        Assert.True(Shown("DebugPanel"));
        Engine.Run(0.5f);

        string Tag(NodeStatus status, Color colour) =>
            " [<color=#" + ColorUtility.ToHtmlStringRGB(colour) + ">" + status + "</color>]";
        string[] lines = Text("DebugTreeText").Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        // The player stands in the trigger zone: the fight started and the boss is chasing.
        Assert.Equal("+ Root" + Tag(NodeStatus.Running, Color.yellow), lines[0]);
        Assert.Contains("  + Stun" + Tag(NodeStatus.Failure, Color.red), lines);
        Assert.Contains("    - If stunned" + Tag(NodeStatus.None, Color.gray), lines);
        Assert.Contains("  + Chase" + Tag(NodeStatus.Running, Color.yellow), lines);
        Assert.Contains("    - Is fighting" + Tag(NodeStatus.Success, Color.green), lines);
        Assert.Contains("    + Moving parallel" + Tag(NodeStatus.Running, Color.yellow), lines);
        Assert.Contains("      - Move to player" + Tag(NodeStatus.Running, Color.yellow), lines);

        Press(Controls.DebugMenuTrigger);
        Assert.False(Shown("DebugPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RageRaisesMeleeDamageOnce()
    {
        Random.InitState(3);
        EnterBossRoom(Find("BossRoomEntry").transform.position);
        Engine.Run(0.3f);
        Player.transform.position = BossAt + Vector3.right * 0.5f;
        Engine.Run(1.5f);
        float before = 1f - Fill("HealthBarFill");
        Assert.True(before > 0f);

        // While it waits after its dash, its health drops to the rage threshold; the player stands by it.
        Engine.Run(2.5f);
        while (Fill("BossHealthFill") > 0.4f)
        {
            Find<BossHealthController>("Boss").TakeDamage(1f);
        }
        GoTo("Boss");
        Engine.Run(6f);
        Assert.Equal(1, Heard("BossRage"));
        Assert.Equal(2, Heard("BossMeleeAttack"));
        Assert.Equal(before * 1.25f, 1f - Fill("HealthBarFill") - before, 3);

        Engine.Run(3f);
        Assert.Equal(1, Heard("BossRage"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LightAttackWaitsForItsCooldown()
    {
        EnterBossRoom(new Vector3(-5f, 95f, 0f));
        Engine.Run(0.5f);
        Assert.Equal(0f, Fill("LightCooldown"));
        // A stunned boss holds still beside the player.
        Player.transform.position = BossAt + Vector3.left;
        Hit(Controls.ShockAttack, 0.4f);

        Hit(Controls.LightAttack, 0.2f);
        float hit = Fill("BossHealthFill");
        Assert.True(hit < 1f);
        Assert.InRange(Fill("LightCooldown"), 0.75f, 0.85f);
        Engine.Run(0.45f);
        Assert.InRange(Fill("LightCooldown"), 0.45f, 0.55f);

        Hit(Controls.LightAttack, 0.3f);
        Assert.Equal(hit, Fill("BossHealthFill"));
        // The shock sounds as a light attack too; the refused press is silent.
        Assert.Equal(2, Heard("LightAttack"));

        Engine.Run(0.6f);
        Assert.Equal(0f, Fill("LightCooldown"));
        Hit(Controls.LightAttack, 0.2f);
        Assert.Equal(2f * hit - 1f, Fill("BossHealthFill"), 3);
        Assert.Empty(Engine.Errors);
    }
}

/// <summary>
/// The behaviour-tree library the boss is built of: one composite step per frame, statuses and resets.
/// </summary>
public class BossBehaviorTreeRules
{
    public BossBehaviorTreeRules()
    {
        Engine.Reset();
        Engine.Step();
    }

    private static Node If(Func<bool> test) => new ActionNode("If", new Condition(test));

    private static Node Wait(float seconds) => new ActionNode("Wait", new DelayAction(seconds));

    private static Node Of(Node composite, params Node[] children)
    {
        foreach (Node child in children)
        {
            composite.AddChild(child);
        }
        return composite;
    }

    /// <summary>One letter per frame's tick: Running, Success, Failure.</summary>
    private static string Ticks(Node node, int frames)
    {
        string result = "";
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            result += node.Tick().ToString()[0];
        }
        return result;
    }

    [Fact]
    public void SelectorTriesOneChildPerFrameAndStartsOverWhenDone()
    {
        int asked = 0;
        Node no = If(() => { asked++; return false; });
        Assert.Equal("RSRS", Ticks(Of(new Selector("s"), no, If(() => true)), 4));
        Assert.Equal(2, asked);
        Assert.Equal("RFRF", Ticks(Of(new Selector("s"), If(() => false), no), 4));
        Assert.Equal(NodeStatus.None, no.CurrentStatus);
        Assert.Equal("RRRRSRRRRS", Ticks(Of(new Selector("s"), Wait(0.09f), no), 10));
    }

    [Fact]
    public void SequenceAdvancesOnSuccessAndRestartsOnFailure()
    {
        Assert.Equal("RSRS", Ticks(Of(new Sequence("q"), If(() => true), If(() => true)), 4));
        bool open = false;
        Node wait = Wait(0.05f);
        Node sequence = Of(new Sequence("q"), wait, If(() => open));
        Assert.Equal("RRRF", Ticks(sequence, 4));
        Assert.Equal(NodeStatus.Failure, sequence.CurrentStatus);
        Assert.Equal(NodeStatus.None, wait.CurrentStatus);
        // The failure restarted the wait.
        Assert.Equal("RRRF", Ticks(sequence, 4));
        open = true;
        Assert.Equal("RRRS", Ticks(sequence, 4));
    }

    [Fact]
    public void ParallelNeedsEveryChildAndResetsOnFailure()
    {
        Assert.Equal("RRRRSR", Ticks(Of(new Parallel("p"), Wait(0.03f), Wait(0.09f)), 6));
        bool fail = false;
        Node parallel = Of(new Parallel("p"), Wait(0.09f), If(() => !fail));
        Assert.Equal("RRR", Ticks(parallel, 3));
        fail = true;
        Assert.Equal("F", Ticks(parallel, 1));
        fail = false;
        // The wait starts over after the failure.
        Assert.Equal("RRRRS", Ticks(parallel, 5));
    }

    [Fact]
    public void DelayCountsScaledFrameTimeAndHoldsSuccessUntilReset()
    {
        var delay = new DelayAction(0.09f);
        string ticks = "";
        for (int i = 0; i < 6; i++)
        {
            Engine.Step();
            ticks += delay.Tick().ToString()[0];
        }
        Assert.Equal("RRRRSS", ticks);
        delay.Reset();
        Time.timeScale = 0f;
        Engine.Run(1f);
        Assert.Equal(NodeStatus.Running, delay.Tick());
        Time.timeScale = 1f;
        Assert.Equal("RRRRS", Ticks(new ActionNode("d", delay), 5));
    }

    [Fact]
    public void DashPointsFallInsideThePolygonSpreadByArea()
    {
        Random.InitState(1);
        var arena = new GameObject("Arena");
        arena.transform.position = new Vector3(10f, -5f, 0f);
        var area = arena.AddComponent<PolygonCollider2D>();
        // Convex; the fan from the first point makes triangles of area 8, 23 and 9.
        Vector2[] p = { new Vector2(0, 0), new Vector2(8, 0), new Vector2(9, 2), new Vector2(4, 6), new Vector2(-1, 3) };
        area.points = p;
        var dash = new DashAction(new GameObject("Agent").transform, area, 5f);

        float Cross(Vector2 a, Vector2 b, Vector2 q) => (b.x - a.x) * (q.y - a.y) - (b.y - a.y) * (q.x - a.x);
        int draws = 4000, inFirst = 0;
        for (int i = 0; i < draws; i++)
        {
            Vector2 q = dash.GetRandomPointInPolygon(area.points) - new Vector2(10f, -5f);
            for (int e = 0; e < p.Length; e++)
            {
                Assert.True(Cross(p[e], p[(e + 1) % p.Length], q) >= -1e-3f, "outside: " + q);
            }
            if (Cross(p[0], p[2], q) < 0f)
            {
                inFirst++;
            }
        }
        Assert.InRange(inFirst / (float)draws, 0.2f - 0.03f, 0.2f + 0.03f);
    }
}
