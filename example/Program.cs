/*
 * Builds a small scene with a player, an enemy spawner, a starfield of three star layers and one
 * enemy, then runs eight seconds through Engine.Step at 0.25 s per frame. At frame 16 a PlayerBall
 * hits the enemy. Every fourth frame prints the enemy's x and the missile count, and the end
 * prints the score and the kills.
 */
#:project ../src/Assembly-CSharp.csproj
using UnityEngine;

T Add<T>(string? tag = null) where T : Component, new() => new GameObject { tag = tag }.AddComponent<T>();
tk2dSprite Prefab(float speed, string? tag = null)
{
    Rigidbody body = Add<Rigidbody>(tag);
    body.velocity = new(speed, 0, 0);
    // Outside Engine.Scene the template is never stepped or counted, so it serves only as a source
    // to copy.
    Engine.Scene.Remove(body.gameObject);
    return body.gameObject.AddComponent<tk2dSprite>();
}

PlayerShip player = Add<PlayerShip>("Player");
EnnemySpawner spawner = Add<EnnemySpawner>("EnnemySpawner");
Starsfield stars = Add<Starsfield>();
(stars.Layer1Star, stars.Layer2Star, stars.Layer3Star) = (Prefab(-50), Prefab(-100), Prefab(-200));
StandardEnnemy enemy = Add<Renderer>().gameObject.AddComponent<StandardEnnemy>();
GameObject ship = enemy.gameObject;
ship.AddComponent<Collider>();
ship.AddComponent<AudioSource>();
ship.transform.position = new(1024, 384, 0);
(enemy.Missile, enemy.ExplosionAnim) = (Prefab(0, "Missile"), Prefab(0));
(enemy.EnnemySpeed, enemy.ShootingInterval, enemy.MinShootingWaveInterval, enemy.MaxShootingWaveInterval) = (-100, 0.2f, 1, 2);

for (int frame = 1; frame <= 32; ++frame)
{
    Engine.Step(0.25f);
    if (frame == 16) Engine.Collide(ship, Add<Collider>("PlayerBall").gameObject);
    if (frame % 4 == 0) Console.WriteLine($"{frame / 4} s: enemy x {ship.transform.position.x:0}, {Engine.Scene.Count(o => o.tag == "Missile")} missiles");
}
Console.WriteLine($"Score {player.Score}, kills {spawner.EnnemisKilled}, enemy gone: {!Engine.Scene.Contains(ship)}");
