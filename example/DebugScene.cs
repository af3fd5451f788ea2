using System;
using UnityEngine;
using static Build;

/// <summary>
/// Not one of the game's scenes: the place, as a scene would give it, of the debug and effect
/// helpers that no game scene holds. It loads with `--scene Debug`.
/// </summary>
static class DebugScene
{
    public static void Build()
    {
        Cam("Main Camera", 0, 0, 0, true);
        Obj("RendererSwitches").Add<DisableAllRenderers>();

        // A ragdoll: its bodies start kinematic, the GUI's RAG lets them fall, the attractor pulls them.
        GameObject ragdoll = Obj("Ragdoll", (Transform)null, -4, 0, 5);
        ragdoll.Clips("ragdoll_pose", 1f);
        ragdoll.Add<tmp>().root = ragdoll.transform;
        Rigidbody[] bodies = new Rigidbody[3];
        string[] parts = { "Hips", "LeftHand", "RightHand" };
        for (int i = 0; i < 3; i++)
        {
            GameObject part = Obj(parts[i], ragdoll, i == 0 ? 0 : 1.2f * (2 * i - 3), i == 0 ? 0 : 1, 0);
            part.Paint(Color.white);
            bodies[i] = part.Add<Rigidbody>();
        }
        var attractor = Obj("Attractor", (Transform)null, -4, 2, 5).Add<Attractor>();
        attractor.attractedBodies = bodies;
        attractor.hips = bodies[0];
        attractor.left = bodies[1];
        attractor.right = bodies[2];

        GameObject keeper = Obj("DebugKeeper", (Transform)null, 3, -2, 5);
        keeper.Paint(Color.white);
        keeper.Clips("ready", 1f, "idle", 1f, "throw", 1.2f);
        AnimTmp defender = keeper.Add<AnimTmp>();

        Counter counter = Text("Counter", Obj("CounterPanel", (Transform)null, 0, 3, 5), 0, 0, 0, "").gameObject.Add<Counter>();
        Obj("GlowingSign", (Transform)null, 4, 3, 5).Paint(Color.red).gameObject.Add<Glow>();
        Obj("Stadium", (Transform)null, 0, 0, 50).Paint(Color.green).gameObject.Add<StadiumWobble>();

        GameObject popup = Obj("RewardPopup");
        popup.Box(1, 0.5f, 0.01f);
        var reward = popup.Add<RewardPopup>();
        reward.tm = Text("RewardText", popup, 0, 0, 0, "");

        // Last, so that its Start comes after every other script's.
        var calls = Obj("DebugCalls").Add<DebugCalls>();
        calls.keeper = defender;
        calls.counter = counter;
        calls.popup = reward;
    }
}

/// <summary>The Debug scene's own caller of the public calls that no game script makes, once each,
/// once every object of the scene has woken and started.</summary>
class DebugCalls : MonoBehaviour
{
    public AnimTmp keeper;
    public Counter counter;
    public RewardPopup popup;

    void Start()
    {
        counter.Count(true);
        keeper.DefendAt(new Vector3(1, -2, 5));
        popup.SetText("REWARD: 500 GOLD", 1);
        GoogleBan.showBanner();
        var shot = new ShotInfo(Vector3.zero, Vector3.forward, 1, Vector3.zero, 10, Vector2.zero);
        Console.WriteLine("shot direction " + shot.direction);
        shot.AdjustByError(0.5f);
        Console.WriteLine("shot direction after an error of 0.5: " + shot.direction);
    }
}
