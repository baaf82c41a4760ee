/*
 * The tests build level 3, step Engine.Frame in 0.1 s frames and read what the scripts leave
 * behind: audio play counts, active flags, the cone's emission colour and the health bar's z
 * scale. Every test calls Level.Build first, and its Engine.Load clears the shared static scene.
 * Setting gun.enabled to false keeps Engine.Frame from calling the gun script's Start or Update,
 * so the other scripts can be checked on their own.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// One class, so that no two tests share the engine's static state.
public class LevelTests
{
    Detection_Script gun;
    /// <summary>
    /// Index 3 because every test builds level 3.
    /// </summary>
    GameObject Enemy => gun.Enemy_vehicle[3];
    EnemyHealthSystem Health => Enemy.GetComponent<EnemyHealthSystem>();
    float Bar => Health.health_live_bar.transform.localScale.z;
    Color Cone => gun.Cone.GetComponent<Renderer>().material.GetColor("_EmissionColor");
    static Vector3 At(float z) => new(0, 0, z);

    /// <summary>
    /// Each frame is 0.1 s, so ten frames make one simulated second.
    /// </summary>
    static void Run(int frames) { while (frames-- > 0) Engine.Frame(0.1f); }

    /// <summary>
    /// Level 3 is expected to aim at target[2], where Build put the enemy; level 10 is expected to
    /// aim at target[0], which is set to the TukTuk below.
    /// </summary>
    [Theory]
    [InlineData(3, 2)]
    [InlineData(10, 0)]
    public void ArrowFacesTheLevelsTargetOrTargetZero(int level, int target)
    {
        gun = Level.Build(3, "none");
        var arrow = GameObject.Find("Arrow").GetComponent<Arrowm>();
        arrow.target[0] = gun.TukTuk.transform;
        PlayerPrefs.SetInt("Selected_level", level);
        gun.enabled = false;
        Run(20);
        // This is read before the next frame because Engine.Frame runs every Update before agents
        // move, so that frame's Update still sees this position.
        var seen = arrow.target[target].position;
        Run(1);
        Assert.Equal((seen - arrow.transform.position).normalized, arrow.transform.forward);
    }

    [Fact]
    public void ConeIsGreenAndGunSilentOnNothingRedOnEnemyKeptOnOtherCollider()
    {
        gun = Level.Build(3, "basic");
        Enemy.GetComponent<NavMeshAgent>().enabled = false;
        // The enemy sits behind the gun, which looks along +z, and it stays there because a
        // disabled agent is never moved.
        Enemy.transform.position = At(-10);
        Run(30);
        Assert.Equal((Color.green, 0), (Cone, gun.audiosource.played));
        Enemy.transform.position = At(20);
        Run(1);
        Assert.Equal(Color.red, Cone);
        // The TukTuk at z 10 now lies between the gun and the enemy, so the raycast's nearest hit
        // is the TukTuk and no longer the enemy.
        gun.TukTuk.transform.position = At(10);
        Run(1);
        Assert.Equal(Color.red, Cone);
    }

    [Fact]
    public void FiresEveryCycleWithTheSparkOnForAShot()
    {
        gun = Level.Build(3, "armour");
        // Four frames make 0.4 s, and the second shot is expected at 2.1 s, after 21 frames.
        Run(4);
        Assert.Equal((1, true), (gun.audiosource.played, gun.Spark_particle.activeSelf));
        Run(3);
        Assert.Equal((false, 1 - Health.Max_health), (gun.Spark_particle.activeSelf, Bar));
        Run(13);
        Assert.Equal(1, gun.audiosource.played);
        Run(1);
        Assert.Equal(2, gun.audiosource.played);
    }

    [Theory]
    [InlineData("basic", 0.2f, 0.5f)]
    [InlineData("simple", 0.05f, 0.09f)]
    [InlineData("armour", 0.01f, 0.05f)]
    [InlineData("none", 0f, 0f)]
    public void AHitTakesTheFlagsDecrementOffTheBarAfterFireRate(string health, float min, float max)
    {
        gun = Level.Build(3, health);
        gun.enabled = false;
        // One frame runs first so that the scripts' Start methods have run before the direct call.
        Run(1);
        Health.Decrese_health();
        Assert.Equal(1, Bar);
        Run(1);
        Assert.InRange(1 - Bar, min, max);
    }

    [Fact]
    public void EachRamPlaysCollisionAndTakesOneHit()
    {
        gun = Level.Build(3, "basic");
        gun.enabled = false;
        // At 0.5 per frame the enemy comes within the summed radii of 1 at z 0.5 on frame 59 going
        // out, and at z -0.5 on frame 79 coming back, so there are two rams.
        Run(80);
        Assert.Equal(2, GameObject.Find("Collision").GetComponent<AudioSource>().played);
        Assert.Equal(1 - 2 * Health.Max_health, Bar, 0.0001f);
    }

    [Fact]
    public void LevelCompleteStopsTheEnemyThenSwitchesCameraThenShowsDialog()
    {
        gun = Level.Build(3, "basic");
        var camera = GameObject.Find("RCCMainCamera");
        var dialog = GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().Level_complete_panel;
        while (GameObject.Find("Blast").GetComponent<AudioSource>().played == 0 && Time.time < 60) Engine.Frame(0.1f);
        var stopped = Enemy.transform.position;
        Assert.True(stopped.z != 30 && gun.TukTuk.GetComponent<Rigidbody>().isKinematic && gun.Destoryed_car_mesh[3].activeSelf && gun.Exploision_particles[3].activeSelf);
        Assert.False(Enemy.GetComponent<NavMeshAgent>().enabled || Enemy.GetComponent<Path_controller_script>().enabled || gun.Original_car_mesh[3].activeSelf || gun.Cone.activeSelf);
        Run(5);
        Assert.Equal((false, true), (camera.activeSelf, gun.GameComplete_cameras[3].activeSelf));
        // The dialog is still hidden 34 frames after the blast and shows on the 35th, 3.5 s after
        // it.
        Run(29);
        Assert.False(dialog.activeSelf);
        Run(1);
        Assert.Equal((true, stopped), (dialog.activeSelf, Enemy.transform.position));
    }
}
