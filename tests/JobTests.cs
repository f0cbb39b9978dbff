/*
 * Xunit tests that drive the Survivor scene frame by frame on the stub engine and check the sun,
 * zombie spawning, fire rate, attacks, kills, healing, damage and the game-over round trip. Engine
 * and Input are static and keep their state between tests, so each test begins with Load, which
 * rebuilds the scene and releases the mouse button before any new script runs. Place copies a
 * template, such as the zombie held by GameControl, a given distance ahead of the player along +Z.
 * Templates are not in Engine.scene, so Count sees only copies.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    static PlayerController Player => GameObject.Find("MainCharacter").GetComponent<PlayerController>();
    static int Count(string name) => Engine.scene.FindAll(g => g.name == name).Count;

    static GameControl Load()
    {
        Scenes.Load("Survivor");
        Input.held[0] = false;
        return GameObject.Find("_Scripts").GetComponent<GameControl>();
    }

    static void Play(float seconds)
    {
        // Runs seconds × 50 frames rounded to the nearest whole count, with the −0.5 absorbing
        // float error: Play(0.52f) gives 26 frames, Play(0.02f) one.
        for (int i = 0; i < seconds * 50 - 0.5f; i++) Engine.Frame(0.02f);
    }

    static GameObject Place(GameObject prefab, float ahead) => Object.Instantiate(prefab, Player.transform.position + Vector3.forward * ahead, Quaternion.identity);

    [Fact]
    public void TheSunTurns()
    {
        Load();
        Play(1);
        Assert.Equal(24.67f, GameObject.Find("Sun").transform.position.y, 2);
    }

    [Fact]
    public void AZombieComesEveryFiveSeconds()
    {
        Load();
        Play(5.1f);
        Assert.Equal(1, Count("Zombie"));
    }

    [Fact]
    public void TheButtonShootsAtMostEvery325Ms()
    {
        Load();
        Play(0.1f);
        Assert.Equal(0, Count("Bullet"));
        Input.held[0] = true;
        Play(0.52f);
        Assert.Equal((1, 2, true), (Count("Bullet"), Count("Burst"), Player.audioSources[0].isPlaying));
    }

    [Fact]
    public void AZombieWalksUpAndAttacks()
    {
        var zombie = Place(Load().zombie, 3);
        Play(0.2f);
        Assert.Equal("Zombie_Attack_01", zombie.GetComponent<Animation>().playing);
    }

    [Fact]
    public void TheFifthHitKillsOnce()
    {
        Place(Load().zombie, 11);
        Input.held[0] = true;
        Play(1.7f);
        Assert.Equal(1, Count("Zombie"));
        Play(1.6f);
        Assert.Equal((0, 1, "Total Number of Zombies Killed: 1"), (Count("Zombie"), Count("Heart"), GameObject.Find("Score").GetComponent<Text>().text));
    }

    [Fact]
    public void HeartsHealUpTo100AndGo()
    {
        var heart = Load().zombie.GetComponent<ZombieMovement>().heartAnimation;
        Place(heart, 0);
        Play(0.02f);
        Player.updateHealth(Player.getHealth() - 50);
        Place(heart, 0);
        Play(0.02f);
        Assert.Equal((0.6f, 0), (Player.healthBar.fillAmount, Count("Heart")));
    }

    [Fact]
    public void ATouchingZombieHurtsUntilTheGameIsOver()
    {
        var control = Load();
        control.SetScoreValue(3);
        // At distance zero the zombie's non-trigger collider touches the player's, so both get
        // OnCollisionEnter, then OnCollisionStay on each later frame while they stay within one
        // unit.
        Place(control.zombie, 0);
        Play(1.6f);
        Assert.Equal(0.9f, Player.healthBar.fillAmount);
        Player.updateHealth(20);
        Play(1.9f);
        Assert.Equal("Total Score: 3", GameObject.Find("TotalScore").GetComponent<Text>().text);
    }

    [Fact]
    public void GameOverPlaysAgain()
    {
        Cursor.visible = false;
        Load().GameOver();
        Play(0.04f);
        Assert.True(Cursor.visible);
        GameObject.Find("_Scripts").GetComponent<GameOverControl>().PlayAgain();
        Play(0.02f);
        Assert.NotNull(Player);
    }
}
