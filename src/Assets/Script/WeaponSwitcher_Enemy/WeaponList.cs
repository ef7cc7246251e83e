/*
 * Serializable settings record for one weapon, holding flags, combat numbers, animation state
 * names, sounds, ammo and scene objects, plus a nested group of laser parts; it has no logic of
 * its own.
 */
using System;
using UnityEngine;

/// <summary>
/// Lets Unity store these fields and show them in the Inspector when a WeaponList is held as a
/// field.
/// </summary>
[Serializable]
public class WeaponList
{
    public string WeaponNaming;

    public bool Semiauto;
    public bool SpreadGun;
    public bool LaserGun;
    public bool CanCoverShoot = true;
    public bool isSpawnBullet = true;

    public GameObject Weapon;

    public float damage = 15;
    public float Force = 100;
    public float Recoil = 10;
    public string AimingAnimation = "AimIdle";
    public string CoverShotAnimation = "Cover_Crouch_R_blind_shoot";
    public string AimShootingAnimation = "AimShoot";
    public string ReloadAnimation = "Reload";
    public AudioClip ShootingSound;
    public AudioClip ReloadSound;
    public float fireRate = 0.1f;
    public int bulletsPerClip = 30;
    public int clips = 9999999;
    public Transform spawnPoint;
    public GameObject Muzzle;
    public GameObject bulletPrefab;

    /// <summary>
    /// Also marked Serializable so the public fields of ForLaser are stored too.
    /// </summary>
    [Serializable]
    public class laserer
    {
        public Transform Source;
        public LineRenderer SourceBeam;
        public GameObject LaserMuzzle;
        public GameObject hitSurface;
        public GameObject Effect;

        /// <summary>
        /// Being internal rather than public, these fields are not serialized by Unity and stay off
        /// the Inspector.
        /// </summary>
        internal Vector3 VoriginalLaserMuzzle;
        internal bool Firing;
    }
    public laserer ForLaser;
}
