/*
 * Exercises the world scripts by driving the game through Run commands and checking the resulting
 * scene state. Covers the level controller's HUD and traffic switches, pedestrian points, the
 * object pool, NPC waypoints, look-at rotation, pickups and ragdolls, and gizmo drawing.
 * Time-based checks bracket each expected moment with waits just before and just after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level controller, traffic, pedestrians, NPCs and the small scripts.</summary>
public class WorldTests : GameTest
{
    /// <summary>
    /// Counts the scene objects tagged AICar, so traffic being switched off or on shows up as a
    /// change in this number.
    /// </summary>
    static int Traffic()
    {
        return GameObject.FindGameObjectsWithTag("AICar").Length;
    }

    [Fact]
    public void LevelControllerTurnsTheHudOnAfterFiveSecondsAndSwitchesTrafficAndPedistrians()
    {
        Run("play 3");
        GameplayScript gameplay = Find<GameplayScript>();
        Assert.Same(gameplay, Manager.gameplayScript);
        // At 4.9 seconds the HUD must still be off. The next 0.2-second wait crosses the
        // five-second mark, so it must be on by then.
        Run("wait 4.9");
        Assert.False(gameplay.gta_HUD.enabled);
        Run("wait 0.2");
        Assert.True(gameplay.gta_HUD.enabled && gameplay.HUD_notification.activeSelf);
        Assert.True(SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.isPlaying);
        Assert.Equal(2, Traffic());
        // Traffic and pedestrians are switched off and back on, with a short wait after each
        // switch before the state is checked.
        gameplay.Disable_Traffic();
        gameplay.Disable_Pedistrians();
        Run("wait 0.1");
        Assert.Equal(0, Traffic());
        Assert.False(gameplay.pedistrianSystemScript.pedistrianSystem.activeSelf);
        gameplay.Enable_Traffic();
        gameplay.Enable_Pedistrians();
        Run("wait 0.1");
        Assert.Equal(2, Traffic());
        Assert.True(gameplay.pedistrianSystemScript.pedistrianSystem.activeSelf);
        gameplay.DisableHUD();
        Assert.False(gameplay.gta_HUD.enabled || gameplay.HUD_notification.activeSelf);
        Assert.False(SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.isPlaying);
    }

    [Fact]
    public void PedistrianPointSendsAFreePedistrianToANeighbourNodeAndLeavingFreesIt()
    {
        Run("play 3", "enter PedistrianSystem PedistrianPoint", "wait 0.1");
        PediController pedistrians = Find<PediController>();
        GameObject walker = pedistrians.pediObjects[0];
        Assert.True(walker.activeSelf);
        Assert.Equal(1, pedistrians.activePedistrians);
        // After ten seconds the walker must be standing on a neighbour node, which is at x = 0 or
        // x = 20.
        Run("wait 10");
        Assert.Contains(walker.transform.position.x, new[] { 0f, 20f });
        // Leaving the point frees the pedestrian. It is deactivated and the active count drops
        // back to zero.
        Run("exit PedistrianSystem Pedistrian");
        Assert.False(walker.activeSelf);
        Assert.Equal(0, pedistrians.activePedistrians);
    }

    [Fact]
    public void PoolHandsOutByPrefabNameAndTakesBack()
    {
        GameObject car = ObjectPoolNew.instance.GetObjectForType("TrafficCar", true, new Vector3(5, 0, 5));
        Assert.True(car.activeSelf && car.transform.parent == null);
        Assert.Equal(5f, car.transform.position.x);
        // A returned object is made inactive and placed under the object named ObjectPool.
        ObjectPoolNew.instance.PoolObject(car);
        Assert.False(car.activeSelf);
        Assert.Equal("ObjectPool", car.transform.parent.name);
    }

    [Fact]
    public void PoolBuffersTheDefaultAmountAndRefusesUnknownNames()
    {
        ObjectPoolNew pool = null;
        Engine.Build(() =>
        {
            GameObject a = new GameObject("A"), b = new GameObject("B");
            Resources.Register("Test/A", a);
            Resources.Register("Test/B", b);
            pool = new GameObject("Pool").AddComponent<ObjectPoolNew>();
            pool.objectPrefabs = new[] { a, b };
            // Only the first prefab is given a buffer amount. The check below expects the second
            // prefab, B, to get three buffered objects instead.
            pool.amountToBuffer = new[] { 1 };
        });
        Assert.Equal(new[] { 1, 3 }, pool.pooledObjects.Select(p => p.Count));
        // An unknown name gives null.
        Assert.Null(pool.GetObjectForType("C", false, Vector3.zero));
        pool.GetObjectForType("A", true, Vector3.zero);
        // With the flag set to true, the pool gives null once its single buffered A is out.
        Assert.Null(pool.GetObjectForType("A", true, Vector3.zero));
        // With the flag set to false, the pool still returns an object, placed at the given
        // position.
        GameObject extra = pool.GetObjectForType("A", false, new Vector3(5, 0, 5));
        Assert.Equal(5f, extra.transform.position.x);
        pool.PoolObject(extra);
        Assert.True(extra.activeSelf);
    }

    [Fact]
    public void NpcWaypointsReachTheBehaviourTree()
    {
        PublicController npc = Find<PublicController>();
        Assert.Same(npc.destinationList, npc.behaviourTree.GetVariable("WayPoints"));
    }

    [Fact]
    public void LookAtTargetFacesTheTargetPlusItsAdjustment()
    {
        LookAtTarget look = Find<LookAtTarget>();
        look.target.position = new Vector3(10, 0, 0);
        look.anglesAdjustment = new Vector3(0, 180, 0);
        Run("wait 0.02");
        // Facing along +x is a yaw of 90 degrees. Adding the 180-degree adjustment gives 270,
        // checked to one decimal place.
        Assert.Equal(270f, look.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void PickupsDragAndRagdollReactToTheirToucher()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // Console output is captured while the scenes start, so the "Found 4" message can be
        // checked. The finally block restores the real writer even if Start throws.
        try { GameScenes.Start(); } finally { Console.SetOut(console); }
        Assert.Contains("Found 4", log.ToString());
        Run("enter HealthCube Player");
        Assert.True(GameObject.Find("HealthCube") == null);
        Run("hit HitDragObj Player2");
        // The hit moves the dragged object to z = -20 and its toucher to z = -10.
        Assert.Equal(-20f, GameObject.Find("HitDragObj").transform.position.z, 3);
        Assert.Equal(-10f, GameObject.Find("Player2").transform.position.z, 3);
        // Entering the rig switches off its Animator and makes every child Rigidbody
        // non-kinematic.
        Run("enter Rig Player");
        GameObject rig = GameObject.Find("Rig");
        Assert.False(rig.GetComponent<Animator>().enabled);
        Assert.All(rig.GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
    }

    [Fact]
    public void SelectedGizmosDrawTheirShapes()
    {
        Run("select BoxGizmo", "select CameraFrustrum", "select LineGizmo", "select RayGizmo", "select SphereGizmo");
        // The expected strings follow the order in which the gizmos were selected.
        Assert.Equal(new[]
        {
            "cube at (0.0, 0.0, 0.0) size (1.0, 1.0, 1.0)", "frustum at (0.0, 0.0, 0.0) fov 1 range 0 to 2 aspect 1",
            "line from (0.0, 0.0, -20.0) to (0.0, 0.0, 0.0)", "ray from (0.0, 0.0, 0.0) direction (0.0, 0.0, 2.0)",
            "sphere at (0.0, 0.0, 0.0) radius 1"
        }, Gizmos.drawn);
    }
}
