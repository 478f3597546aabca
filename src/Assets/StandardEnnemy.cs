/*
 * Drives one enemy ship: each frame it slides along x at EnnemySpeed and fires missiles toward
 * negative x in waves, with coroutines pacing shots and waves by flipping flags that Shooting
 * reads. A hit from a PlayerBall or an Asteroid hides the ship, removes its collider, spawns an
 * explosion sprite and destroys both after three seconds. Only PlayerBall hits report score and a
 * kill, through SendMessage to objects found by tag in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StandardEnnemy : MonoBehaviour {

    public float EnnemySpeed;

    public AudioClip Explosion;
    public tk2dSprite ExplosionAnim;
    public tk2dSprite Missile;

    /// <summary>
    /// Found by tag in Start; it receives the AddToScore message when a PlayerBall kills this ship.
    /// </summary>
    private GameObject mPlayerShip;
    private GameObject mEnnemySpawner;

    public int AddToScore = 100;

    private tk2dSprite mExplosion;

    // Shoot stuff
    public int NumberOfMissileInWave = 4;
    public float ShootingInterval;

    public float MissileSpeed = 400f;

    public float MinShootingWaveInterval;
    public float MaxShootingWaveInterval;

    /// <summary>
    /// These flags form the wave state machine: this one starts a wave, mbCanShootAnOtherMissile
    /// gates each shot, and the coroutines set them back to true after their delays.
    /// </summary>
    private bool mbCanStartNewShootingWave = true;
    private bool mbCanShootAnOtherMissile = true;
    private bool mbCurrentlyInWave;

    /// <summary>
    /// Set on either collision; it stops Shooting but not Moving.
    /// </summary>
    private bool mbEnnemyDead;

    private int mNumberOfMissileInCurrentWave;


	void Start () {
        mPlayerShip = GameObject.FindWithTag("Player");
        mEnnemySpawner = GameObject.FindWithTag("EnnemySpawner");
	}
	
	void Update () {
        Moving();
        Shooting();
	}

    private void Moving()
    {
        // A positive EnnemySpeed moves the ship toward positive x, so the off-screen check below
        // only removes ships travelling toward negative x.
        float x = Time.deltaTime * EnnemySpeed;
        float y = 0;

        transform.Translate(x,y,0);

        if (transform.position.x < -150)
        {
            Destroy(gameObject);
        }
    }

    private void Shooting()
    {
        if (!mbEnnemyDead)
        {
            if (mbCanStartNewShootingWave == true)
            {
                // Starting a wave resets the count and opens the first shot, then clears its own
                // flag so this block runs once per wave.
                mNumberOfMissileInCurrentWave = 0;
                mbCanShootAnOtherMissile = true;
                mbCurrentlyInWave = true;
                mbCanStartNewShootingWave = false;
            }

            if (mbCanShootAnOtherMissile && mbCurrentlyInWave)
            {

                Vector3 pos = transform.position;



                tk2dSprite missileObj = (tk2dSprite)Instantiate(Missile, pos, Quaternion.identity);
                // Missiles travel toward negative x at MissileSpeed, whatever the ship's own
                // speed.
                Vector3 velocity = new Vector3(MissileSpeed * -1, 0, 0);

                missileObj.rigidbody.velocity = velocity;
                // Blocks further shots until a coroutine reopens the gate.
                mbCanShootAnOtherMissile = false;
                mNumberOfMissileInCurrentWave++;

                // With NumberOfMissileInWave at 4, shots 1 to 3 wait ShootingInterval each, and
                // shot 4 waits a wave gap instead until the next wave resets the count.
                if (mNumberOfMissileInCurrentWave < NumberOfMissileInWave)
                {
                    StartCoroutine(WaitBeforeShotAgain());
                }
                else
                {
                    StartCoroutine(WaitBeforeAnOtherWave());
                }
            }
        }
    }

    IEnumerator WaitBeforeShotAgain()
    {
        yield return new WaitForSeconds(ShootingInterval);
        mbCanShootAnOtherMissile = true;
    }

    IEnumerator WaitBeforeAnOtherWave()
    {
        // Float Random.Range includes both bounds, so the gap is between Min and Max seconds
        // inclusive.
        yield return new WaitForSeconds(UnityEngine.Random.Range(MinShootingWaveInterval, MaxShootingWaveInterval));
        mbCanStartNewShootingWave = true;
    }

    void OnCollisionEnter(Collision _object)
    {
        if (_object.gameObject.tag == "PlayerBall")
        {
            audio.PlayOneShot(Explosion);
            Destroy(_object.gameObject);
            mExplosion = (tk2dSprite)Instantiate(ExplosionAnim, transform.position, Quaternion.identity);

            mbEnnemyDead = true;

            this.gameObject.renderer.enabled = false;
            // Removing the collider stops further hits from re-running this handler while the
            // explosion plays.
            Destroy(this.gameObject.collider);

            // Only player kills award AddToScore and count toward the spawner's kill total.
            mPlayerShip.gameObject.SendMessage("AddToScore", AddToScore);
            mEnnemySpawner.gameObject.SendMessage("AddEnnemisKill");

            StartCoroutine(WaitBeforeDestroy());
        }

        if (_object.gameObject.tag == "Asteroid")
        {
            audio.PlayOneShot(Explosion);
            Destroy(_object.gameObject);

            mbEnnemyDead = true;
            this.gameObject.renderer.enabled = false;
            Destroy(this.gameObject.collider);

            mExplosion = (tk2dSprite)Instantiate(ExplosionAnim, transform.position, Quaternion.identity);
            StartCoroutine(WaitBeforeDestroy());

        }
    }

    IEnumerator WaitBeforeDestroy()
    {
        // Destroying the ship earlier would cut off the explosion clip playing on its AudioSource.
        yield return new WaitForSeconds(3);
        Destroy(mExplosion.gameObject);
        Destroy(gameObject);

    }
}
