// The host's part of a level: the level menu's choice, the level's scene and its frames.
using System;
using UnityEngine;
using UnityEngine.AI;

// The level must be 1 to 9, because Build indexes ten-slot arrays with it and a nine-slot arrow
// target array with the level minus one; other values throw there.
int level = int.Parse(args[0]);
// The second argument picks the enemy's health kind: only "basic", "simple" and "armour" set a
// flag, and anything else leaves all three false.
var gun = Level.Build(level, args[1]);
var enemy = gun.Enemy_vehicle[level];
var dialog = GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().Level_complete_panel;
// RCCMainCamera is looked up now, while it is active, because Find returns only active objects;
// the dialog starts inactive, so it is reached through the handler's field.
var sequence = new[] { gun.Original_car_mesh[level], gun.Destoryed_car_mesh[level], gun.Exploision_particles[level],
    gun.Cone, GameObject.Find("RCCMainCamera"), gun.GameComplete_cameras[level], dialog };
// The loop runs at most 3000 frames of 0.1 s, which is 300 simulated seconds, and ends sooner once
// the dialog becomes active.
for (int frame = 1; !dialog.activeSelf && frame <= 3000; frame++)
{
    Engine.Frame(0.1f);
    bool red = gun.Cone.GetComponent<Renderer>().material.GetColor("_EmissionColor") == Color.red;
    // A line is printed every 50 frames, every 5 s; a cone whose colour is not red, including the
    // unset default, reads green.
    if (frame % 50 == 0)
        Console.WriteLine($"{Time.time,3:0}s arrow {GameObject.Find("Arrow").transform.forward} cone {(gun.Cone.activeSelf ? red ? "red" : "green" : "off")}" +
            $" enemy {enemy.transform.position} bar {enemy.GetComponent<EnemyHealthSystem>().health_live_bar.transform.localScale.z:0.00} shots {gun.audiosource.played} rams {GameObject.Find("Collision").GetComponent<AudioSource>().played}");
}
Console.WriteLine($"ended at {Time.time:0.0}s: enemy agent {enemy.GetComponent<NavMeshAgent>().enabled}, path {enemy.GetComponent<Path_controller_script>().enabled}," +
    $" TukTuk kinematic {gun.TukTuk.GetComponent<Rigidbody>().isKinematic}");
foreach (var g in sequence)
    Console.WriteLine($"{g.name} {(g.activeSelf ? "on" : "off")}");

public static class Level
{
    static GameObject Make(string name, bool active = true) { var g = new GameObject(name); g.SetActive(active); return g; }

    // The gun at the TukTuk, looking along +z; the enemy drives back and forth along its ray.
    public static Detection_Script Build(int level, string health)
    {
        // Load clears the scene and resets Time.time, so it must run before any object is made.
        Engine.Load();
        PlayerPrefs.SetInt("Selected_level", level);
        GameObject[] At(string name, bool active = false) { var objects = new GameObject[10]; objects[level] = Make(name, active); return objects; }
        var gun = Make("Gun").AddComponent<Detection_Script>();
        gun.Raycast_length = 50;
        gun.audiosource = gun.gameObject.AddComponent<AudioSource>();
        gun.GunFire_sound = new AudioClip();
        gun.fire_itensity = 1;
        gun.Spark_particle = Make("Spark_particle", false);
        gun.Cone = Make("Cone");
        gun.Cone.AddComponent<Renderer>();
        gun.TukTuk = Make("TukTuk");
        gun.TukTuk.tag = "Player";
        gun.TukTuk.AddComponent<Rigidbody>();
        // The TukTuk sits at the origin with the gun, so its collider surrounds the ray's start,
        // and Physics.Raycast does not hit it.
        gun.TukTuk.AddComponent<Collider>();
        gun.Enemy_vehicle = At("Enemy", true);
        gun.Original_car_mesh = At("Original_car_mesh", true);
        gun.Destoryed_car_mesh = At("Destoryed_car_mesh");
        gun.Exploision_particles = At("Exploision_particles");
        gun.GameComplete_cameras = At("GameComplete_camera");

        var enemy = gun.Enemy_vehicle[level];
        enemy.tag = "Enemy";
        enemy.transform.position = new(0, 0, 30);
        // Engine.Frame only checks pairs where one collider is a trigger, so this is what lets it
        // report the enemy's contacts with the TukTuk.
        enemy.AddComponent<Collider>().isTrigger = true;
        enemy.AddComponent<NavMeshAgent>().speed = 5;
        // At speed 5 the enemy covers 0.5 per frame, so the 35-unit leg from 30 to -5 takes 7 s
        // and passes through the TukTuk once in each direction.
        enemy.AddComponent<Path_controller_script>().Path_points = new[] { new Vector3(0, 0, -5), new Vector3(0, 0, 30) };
        var enemyHealth = enemy.AddComponent<EnemyHealthSystem>();
        enemyHealth.basic_health = health == "basic";
        enemyHealth.Simple_health = health == "simple";
        enemyHealth.Armour_health = health == "armour";
        enemyHealth.health_live_bar = Make("Health_bar");

        var arrow = Make("Arrow").AddComponent<Arrowm>();
        arrow.transform.position = new(0, 3, 0);
        arrow.target = new Transform[9];
        // Slot level minus one holds the enemy; the other target slots stay null.
        arrow.target[level - 1] = enemy.transform;
        Make("Blast").AddComponent<AudioSource>();
        Make("Collision").AddComponent<AudioSource>();
        Make("RCCMainCamera");
        Make("Gameplay_Script").AddComponent<Gameplay_Script_Handler>().Level_complete_panel = Make("Level_complete_dialog", false);
        return gun;
    }
}
