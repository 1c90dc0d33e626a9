/*
 * Builds small scenes in code, each after an engine reset, to run components no screen holds. The
 * first scene steps a spinner, a flash, an effect loop, two tweened cubes, a sequence target, a
 * screenshot helper and a stat row, and checks each at set times. The second shows that a flash
 * vanishes just as soon when frames are 1/30 s long. The third takes copies from object pools,
 * with a timed disabler, a particle disabler and a speed-up pickup, and checks that each goes back
 * inactive under its pool's transform.
 */
using EZObjectPools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Components no screen of the game holds, run on a small scene of their own.
/// </summary>
public class SceneEffectsTests : Play
{
    /// <summary>
    /// A vector check with a 0.01 tolerance that prints both vectors when it fails.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " but " + actual);
    }

    [Fact]
    public void SpinnersFlashesLoopsTweensStatsAndAScreenshotRun()
    {
        // Clears the game's scene so only the objects made here run.
        Engine.Reset();
        Transform spinner = new GameObject("Spinner").transform;
        // At 90 degrees a second, one second in all later gives a z angle of 90.
        spinner.gameObject.AddComponent<Rotator>().rotateSpeed = 90f;
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<Light>();
        flash.AddComponent<lightScript>();
        loopScript loop = new GameObject("Loop").AddComponent<loopScript>();
        loop.chosenEffect = new GameObject("Effect");
        loop.loopTimeLimit = 1f;
        Basics basics = new GameObject("Basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("Cube A").transform;
        basics.cubeB = new GameObject("Cube B").transform;
        Transform target = new GameObject("Target").transform;
        new GameObject("Sequences").AddComponent<Sequences>().target = target;
        new GameObject("Screenshot").AddComponent<VoxelBusters.NativePlugins.Demo.Utility>();
        GameObject row = new GameObject("Row");
        row.AddComponent<Image>();
        Stat stat = row.AddComponent<Stat>();
        stat.statName = new GameObject("Name").AddComponent<Text>();
        stat.statValue = new GameObject("Value").AddComponent<Text>();

        stat.SetName("Close Calls");
        stat.SetValue("3");
        stat.SetColour(Color.red);
        // The first half second is enough for the stat row, the screenshot and the flash, and for
        // the loop's first effect to spawn.
        Do("wait 0.5");
        Assert.Equal("Close Calls 3", stat.statName.text + " " + stat.statValue.text);
        Assert.Equal(Color.red, row.GetComponent<Image>().color);
        Assert.True(System.IO.File.Exists(VoxelBusters.NativePlugins.Demo.Utility.GetScreenshotPath()));
        // Unity's overloaded == is true for a destroyed object, so this checks the flash removed
        // itself.
        Assert.True(flash == null);
        GameObject firstEffect = GameObject.Find("Effect(Clone)");
        Assert.NotNull(firstEffect);

        // One second in: the spinner has turned 90 degrees and both cubes have reached (-2, 2, 0).
        Do("wait 0.5");
        Assert.Equal(90f, spinner.eulerAngles.z, 0.1f);
        Near(new Vector3(-2f, 2f, 0f), basics.cubeA.position);
        Near(new Vector3(-2f, 2f, 0f), basics.cubeB.position);
        // At 1.1 seconds, past the loop's one-second limit, the first effect is gone and a new
        // copy has spawned.
        Do("wait 0.6");
        Assert.True(firstEffect == null);
        Assert.NotNull(GameObject.Find("Effect(Clone)"));
        // At 1.5 seconds cube A is back at the origin and the sequence target has moved, turned to
        // 135 and shrunk to 0.2 in y.
        Do("wait 0.4");
        Near(Vector3.zero, basics.cubeA.position);
        Near(new Vector3(4f, 2f, 0f), target.position);
        Near(new Vector3(0f, 135f, 0f), target.eulerAngles);
        Assert.Equal(0.2f, target.localScale.y, 0.01f);
        // Six more seconds let the sequence finish back at the origin with full scale.
        Do("wait 6");
        Near(Vector3.zero, target.position);
        Assert.Equal(1f, target.localScale.y, 0.01f);
    }

    [Fact]
    public void AFlashFadesAsFastAtThirtyFramesASecond()
    {
        Engine.Reset();
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<Light>();
        flash.AddComponent<lightScript>();
        for (int i = 0; i < 15; i++)
        {
            // Fifteen frames of 1/30 s each add up to half a second, the time checked in the first
            // test.
            Engine.Step(1f / 30f);
        }
        Assert.True(flash == null);
    }

    [Fact]
    public void PooledEffectsAndTheSpeedUpPickupGoBackToTheirPools()
    {
        Engine.Reset();
        GameObject timed = new GameObject("Timed");
        // Templates stay inactive so their components don't start running before the pools copy
        // them.
        timed.SetActive(false);
        timed.AddComponent<TimedDisable>().DisableTime = 0.5f;
        GameObject sparks = new GameObject("Sparks");
        sparks.SetActive(false);
        ParticleSystem particles = sparks.AddComponent<ParticleSystem>();
        particles.loop = false;
        particles.duration = 0.5f;
        particles.startLifetime = 0.5f;
        sparks.AddComponent<ParticleSystemDisable>();
        // Each pool holds one copy.
        EZObjectPool timedPool = EZObjectPool.CreateObjectPool(timed, "Timed", 1, false, true, false);
        EZObjectPool sparksPool = EZObjectPool.CreateObjectPool(sparks, "Sparks", 1, false, true, false);
        GameObject timedCopy, sparksCopy;
        timedPool.TryGetNextObject(Vector3.zero, Quaternion.identity, out timedCopy);
        sparksPool.TryGetNextObject(Vector3.zero, Quaternion.identity, out sparksCopy);
        // Copies are taken out from under their pool, so finding them under the pool's transform
        // later shows they were returned.
        timedCopy.transform.parent = null;
        sparksCopy.transform.parent = null;

        // A vector grid is in the scene for the pickup's grid force.
        new GameObject("Vector Grid").AddComponent<VectorGrid>();
        GameObject pickup = new GameObject("Speed Up");
        pickup.SetActive(false);
        pickup.AddComponent<CircleCollider2D>().isTrigger = true;
        pickup.AddComponent<VectorGridForce>();
        SpeedUpPickup speedUp = pickup.AddComponent<SpeedUpPickup>();
        speedUp.explode = new GameObject("Explode");
        speedUp.explode.transform.parent = pickup.transform;
        speedUp.pickupPS = new GameObject("Particles").AddComponent<ParticleSystem>();
        speedUp.pickupPS.transform.parent = pickup.transform;
        GameObject pools = new GameObject("Object Pools");
        // The manager stays inactive until its objects and pool sizes are set, since Unity delays
        // Awake on an inactive object until it is activated.
        pools.SetActive(false);
        ObjectPoolManager manager = pools.AddComponent<ObjectPoolManager>();
        manager.objects = new[] { pickup };
        manager.poolSize = new[] { 1 };
        pools.SetActive(true);
        GameObject spawned;
        manager.TryGetNextObject("Speed Up", new Vector3(5f, 0f, 0f), Quaternion.identity, out spawned);
        // Puts the spawned pickup in its starting state.
        spawned.GetComponent<SpeedUpPickup>().Reset();

        // At 0.6 s the timed copy, set to 0.5 s, is already back in its pool.
        Do("wait 0.6");
        Assert.False(timedCopy.activeSelf);
        Assert.Equal(timedPool.transform, timedCopy.transform.parent);
        // The sparks are still active: a 0.5 s duration plus 0.5 s particle lifetime means about 1
        // s before they end.
        Assert.True(sparksCopy.activeSelf);
        GameObject orb = new GameObject("Orb");
        orb.tag = "Player";
        orb.AddComponent<Rigidbody2D>();
        orb.AddComponent<CircleCollider2D>();
        // The tagged orb is placed on the pickup so their colliders overlap.
        orb.transform.position = spawned.transform.position;
        // At 1.1 s the sparks have ended and gone back to their pool.
        Do("wait 0.5");
        Assert.False(sparksCopy.activeSelf);
        Assert.Equal(sparksPool.transform, sparksCopy.transform.parent);
        // A touched pickup stays active for a while with its explosion showing.
        Assert.True(spawned.activeSelf);
        Assert.True(spawned.transform.Find("Explode").gameObject.activeSelf);
        // One second later the pickup itself is disabled.
        Do("wait 1");
        Assert.False(spawned.activeSelf);
    }
}
