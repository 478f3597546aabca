/*
 * xUnit tests that build small scenes in the static Engine.Scene, step them in 0.25 s frames, and
 * check the enemy's flight, its missile waves, the starfield's scatter and wrap, and what hits do.
 * The constructor empties the scene because xUnit makes a new instance for each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests
{
    public Tests() { Engine.Scene.Clear(); }

    static T Make<T>(string tag = null) where T : Component, new() => new GameObject { tag = tag }.AddComponent<T>();

    static tk2dSprite Prefab(string tag = null)
    {
        tk2dSprite sprite = Make<Rigidbody>(tag).gameObject.AddComponent<tk2dSprite>();
        // Removing the template keeps Step from updating it and keeps a Missile-tagged template
        // out of Run's count.
        Engine.Scene.Remove(sprite.gameObject);
        return sprite;
    }

    static StandardEnnemy Enemy()
    {
        StandardEnnemy enemy = Make<StandardEnnemy>();
        (enemy.Missile, enemy.ExplosionAnim) = (Prefab("Missile"), Prefab("Explosion"));
        (enemy.ShootingInterval, enemy.MinShootingWaveInterval, enemy.MaxShootingWaveInterval) = (0.5f, 2, 2);
        return enemy;
    }

    static int Run(int frames)
    {
        for (int i = 0; i < frames; ++i) Engine.Step(0.25f);
        return Engine.Scene.Count(o => o.tag == "Missile");
    }

    [Fact]
    public void EnemyFliesLeftAndIsGonePastTheEdge()
    {
        StandardEnnemy enemy = Enemy();
        enemy.EnnemySpeed = -100;
        Run(6);
        // Six frames of 0.25 s at speed -100 move the enemy from x 0 to 6 × 0.25 × -100 = -150.
        Assert.Equal(-150, enemy.transform.position.x);
        Run(1);
        Assert.DoesNotContain(enemy.gameObject, Engine.Scene);
    }

    [Fact]
    public void EnemyFiresWavesOfMissilesThenPauses()
    {
        Enemy();
        // After 1, 3, 4, 7, 10, 18 and 19 frames.
        Assert.Equal(new[] { 1, 1, 2, 3, 4, 4, 5 }, new[] { 1, 2, 1, 3, 3, 8, 1 }.Select(Run));
        // Both templates left the scene, so Scene[0] is the enemy and Scene[1] is the first object
        // the runs added.
        Assert.Equal(-400, Engine.Scene[1].GetComponent<Rigidbody>().velocity.x);
    }

    [Fact]
    public void StarsfieldScattersStarsAndWrapsThemRound()
    {
        Starsfield field = Make<Starsfield>();
        (field.Layer1Star, field.Layer2Star, field.Layer3Star) = (Prefab(), Prefab(), Prefab());
        Run(1);
        // The Starsfield's own object comes first, so skipping it leaves only the stars.
        GameObject[] stars = Engine.Scene.Skip(1).ToArray();
        Assert.All(stars, s => Assert.True(s.transform.position is { x: >= 0 and < 1024, y: >= 0 and < 768 }));
        Assert.Equal((100, 3), (stars.Length, stars.DistinctBy(s => s.GetComponent<tk2dSprite>().color).Count()));
        stars[0].transform.Translate(-2000, 0, 0);
        Run(1);
        Assert.InRange(stars[0].transform.position.x, 1024, 1034);
    }

    [Theory]
    [InlineData("PlayerBall", 150, 1)]
    [InlineData("Asteroid", 50, 0)]
    public void AHitEnemyExplodesAndIsGone(string tag, int score, int kills)
    {
        PlayerShip player = Make<PlayerShip>("Player");
        player.Score = 50;
        EnnemySpawner spawner = Make<EnnemySpawner>("EnnemySpawner");
        GameObject enemy = Enemy().gameObject, hit = new GameObject { tag = tag };
        enemy.AddComponent<Renderer>();
        enemy.AddComponent<Collider>();
        enemy.AddComponent<AudioSource>();
        Run(1);
        // A Wall hit should change nothing, and a second hit by the same object must not count
        // twice: a PlayerBall ends at 50 + 100 = 150 with one kill.
        Engine.Collide(enemy, new GameObject { tag = "Wall" });
        Engine.Collide(enemy, hit);
        Engine.Collide(enemy, hit);
        Assert.Equal((score, kills, false), (player.Score, spawner.EnnemisKilled, enemy.renderer.enabled));
        Assert.DoesNotContain(hit, Engine.Scene);
        Assert.Equal(1, Run(12));
        Assert.DoesNotContain(Engine.Scene, o => o == enemy || o.tag == "Explosion");
    }
}
