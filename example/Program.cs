/*
 * Plays the Survivor scene headlessly with the fire button held. Before each 20 ms frame it aims
 * the gun at the nearest zombie, and it prints the time, health and score each time the score
 * changes. Scenes.Load registers the scene builders and requests a scene, which Engine.Frame
 * builds at the end of that frame. Once Score is gone, as after the GameOver builder replaces the
 * scene, one more frame starts the GameOver scripts before the total is read.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

Scenes.Load("Survivor");
Input.held[0] = true;
var player = GameObject.Find("MainCharacter").GetComponent<PlayerController>();
var score = GameObject.Find("Score").GetComponent<Text>();
var gun = player.bulletPos;
string shown = null;
while (GameObject.Find("Score") != null)
{
    // MinBy gives null when no zombie exists; distance is measured from the gun muzzle, not from
    // the player.
    var zombie = Engine.scene.Where(g => g.name == "Zombie").MinBy(g => Vector3.Distance(g.transform.position, gun.position));
    // A null zombie makes the difference null, so the gun keeps its last rotation. Example: an
    // offset of (1, 0, 1) gives a yaw of π/4, which turns forward (0, 0, 1) to about (0.71, 0,
    // 0.71).
    if (zombie?.transform.position - gun.position is Vector3 way)
        gun.rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(way.X, way.Z), 0, 0);
    Engine.Frame(0.02f);
    // The assignment inside the interpolation updates shown, so a line prints only on a change.
    if (score.text != shown)
        Console.WriteLine($"{Time.time:0.00}s, health {player.getHealth()}: {shown = score.text}");
}
Engine.Frame(0.02f);
Console.WriteLine(GameObject.Find("TotalScore").GetComponent<Text>().text);

public static class Scenes
{
    public static void Load(string scene)
    {
        Engine.builders["Survivor"] = Survivor;
        Engine.builders["GameOver"] = () => Root("_Scripts").AddComponent<GameOverControl>().totalScoreText = Root("TotalScore").AddComponent<Text>();
        SceneManager.LoadScene(scene);
        Engine.Frame(0.02f);
    }

    static void Survivor()
    {
        // Built with the constructor rather than Root, so it stays out of Engine.scene as a
        // template for Instantiate; as a trigger, its contacts call OnTriggerEnter.
        var heart = new GameObject("Heart", typeof(Collider)) { tag = "Heart" };
        heart.GetComponent<Collider>().isTrigger = true;
        var bullet = new GameObject("Bullet", typeof(Rigidbody), typeof(Collider)) { tag = "bullet" };
        var zombie = new GameObject("Zombie", typeof(Collider), typeof(NavMeshAgent), typeof(Animation));
        var movement = zombie.AddComponent<ZombieMovement>();
        movement.heartAnimation = heart;
        movement.audioSources = Add<AudioSource>(zombie, 3);
        new GameObject("ZombieHealthBar", typeof(Canvas), typeof(Image), typeof(Image)).transform.SetParent(zombie.transform);
        new GameObject("BloodEffect", typeof(ParticleSystem)).transform.SetParent(zombie.transform);

        var player = Root("MainCharacter", typeof(Collider));
        player.tag = "Player";
        player.transform.position = new Vector3(509, 30, 600);
        var controller = player.AddComponent<PlayerController>();
        controller.bulletPos = new GameObject("BulletPos").transform;
        controller.bulletPos.position = new Vector3(509, 30, 601);
        controller.bullet = bullet;
        controller.burstEffect = new GameObject("Burst");
        controller.audioSources = Add<AudioSource>(player, 2);
        var healthBar = Root("CharacterHealthBar");
        healthBar.tag = "CharacterHealthBar";
        controller.healthBar = Add<Image>(healthBar, 2)[1];
        var control = Root("_Scripts").AddComponent<GameControl>();
        control.zombie = zombie;
        control.scoreText = Root("Score").AddComponent<Text>();
        Root("Sun", typeof(DayChanger));
    }

    static GameObject Root(string name, params Type[] types)
    {
        Engine.scene.Add(new GameObject(name, types));
        return Engine.scene[^1];
    }

    static T[] Add<T>(GameObject owner, int count) where T : Component, new() =>
        Enumerable.Range(0, count).Select(_ => owner.AddComponent<T>()).ToArray();
}
