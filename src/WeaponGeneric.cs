/*
 * Drives one weapon. Fire runs as a coroutine and needs ammo and an elapsed nextFire cooldown. It
 * then either spawns a missile with spread, or raycasts from the screen centre (FPS mode) or from
 * the emitter and passes damage to any MaterialGeneric it hits. After each shot it broadcasts
 * Activate to this object and its children so effect components can react, spends ammo and
 * restarts the cooldown. weaponStatus is the signal that the sound and animation components poll:
 * idle after the cooldown, fire for the shot frame, reload during a reload, and none after each
 * Fire. A reload is requested through ammo.inReload and taken up by Update or Fire.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("EasyWeapons/WeaponGeneric")]
public class WeaponGeneric : UnityEngine.MonoBehaviour
{
    public AmmoHolder ammo;
    public WeaponType type;
    public bool isFPS;
    public float fireRate;
    public float ReloadTime;
    public float spread;
    public float damage;
    public float distance;
    public UnityEngine.Rigidbody missile;
    public float missileSpeed;
    public bool createDecals;
    public UnityEngine.Transform customEmmiter;
    public WeaponStatus weaponStatus;

    private UnityEngine.Transform emmitionTransform;

    private float nextFire;

    private UnityEngine.Ray shootingRay;

    public WeaponGeneric()
    {
        isFPS = true;
        fireRate = 0.5f;
        damage = 1f;
    }

    public virtual void Start()
    {
        // A zero, negative or NaN distance means the raycast has no length limit.
        if (!(distance > 0))
        {
            distance = (float.PositiveInfinity);
        }

        // With no custom emitter, shots start from this object's own transform.
        if (customEmmiter)
        {
            emmitionTransform = customEmmiter;
        }
        else
        {
            emmitionTransform = transform;
        }

        weaponStatus = WeaponStatus.idle;
    }

    public virtual void Update()
    {
        // Once the cooldown has passed, this resets the status to idle on every frame, replacing
        // the none left by Fire.
        if (!(Time.time <= nextFire))
        {
            weaponStatus = WeaponStatus.idle;
        }

        // A pending reload only starts after the current cooldown ends. It then lasts ReloadTime
        // from that moment.
        if (ammo.inReload && !(nextFire >= Time.time))
        {
            weaponStatus = WeaponStatus.reload;
            nextFire = Time.time + ReloadTime;
            ammo.inReload = false;
        }
    }

    public virtual IEnumerator Fire()
    {
        if (ammo.inReload)
        {
            // Stores 1 under the "shellflag" key when a reload starts; a successful shot below
            // stores 0.
            PlayerPrefs.SetInt("shellflag", 1);
            weaponStatus = WeaponStatus.reload;
            // ReloadTime follows a running cooldown, or starts now once it has passed.
            nextFire = Math.Max(nextFire, Time.time) + ReloadTime;
            ammo.inReload = false;
        }

        // The cooldown test is strict, so a shot needs Time.time to be past nextFire.
        if (ammo.isEnoughAmmo() && !(Time.time <= nextFire))
        {
            PlayerPrefs.SetInt("shellflag", 0);
            weaponStatus = WeaponStatus.fire;
            if (type == WeaponType.missile)
            {
                if (missile)
                {
                    UnityEngine.Rigidbody missileInstance = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(missile, (emmitionTransform.position), (emmitionTransform.rotation));
                    missileInstance.gameObject.SetActive(true);
                    // The velocity is not normalized, so speed varies. A spread of 0.1 gives
                    // between 0.9 and 1.1 times missileSpeed.
                    missileInstance.velocity = (emmitionTransform.forward + UnityEngine.Random.insideUnitSphere * spread) * missileSpeed;
                    // Damage reaches the missile only when it carries a Missile component.
                    if (missileInstance.GetComponent(typeof(Missile)))
                    {
                        ((Missile)missileInstance.GetComponent(typeof(Missile))).setDamage(damage);
                    }
                }
                else
                {
                    // Even without a prefab the shot still counts: the broadcast, cooldown and
                    // ammo use below still run.
                    UnityEngine.Debug.Log("Bullet object is missed! Check: " + gameObject.name);
                }
            }
            else if (type == WeaponType.projective)
            {
                if (isFPS)
                {
                    // The ray passes through the centre of the main camera's pixel rectangle.
                    shootingRay = (UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3((UnityEngine.Camera.main.pixelWidth / 2), (UnityEngine.Camera.main.pixelHeight / 2), 0f)));
                    // The direction is renormalized after the spread offset so that the ray keeps
                    // unit length.
                    shootingRay.direction = (shootingRay.direction + UnityEngine.Random.insideUnitSphere * spread).normalized;
                }
                else
                {
                    shootingRay.origin = emmitionTransform.position;
                    shootingRay.direction = (emmitionTransform.forward + UnityEngine.Random.insideUnitSphere * spread).normalized;
                }

                UnityEngine.RaycastHit hitInfo;
                // Uses float.PositiveInfinity when Start replaced a zero or negative distance.
                if (UnityEngine.Physics.Raycast(shootingRay, out hitInfo, distance))
                {
                    // A hit object without MaterialGeneric takes no damage.
                    if (hitInfo.collider.GetComponent(typeof(MaterialGeneric)))
                    {
                        ((MaterialGeneric)hitInfo.collider.GetComponent(typeof(MaterialGeneric))).applyDamage(damage, hitInfo, createDecals);
                    }

                    UnityEngine.Debug.DrawRay(shootingRay.origin, (shootingRay.direction) * distance, UnityEngine.Color.red);
                }
            }

            // Effects on this object or its children receive Activate, and DontRequireReceiver
            // avoids an error when none listen.
            BroadcastMessage("Activate", SendMessageOptions.DontRequireReceiver);
            nextFire = Time.time + fireRate;
            ammo.decAmmo();
        }

        // Holds fire until the end of the frame so that components updating this frame can see it,
        // then clears the status to none.
        yield return (new UnityEngine.WaitForEndOfFrame());
        weaponStatus = WeaponStatus.none;
    }

    public virtual void AddAmmo(int ammoAmount)
    {
        // With maxInHolder 30, 25 loaded and 70 added: 5 fill the holder, and the other 65 become
        // 65/30 = 2 holders. The last 5 are dropped.
        int freeSpaceInCurrentMag = ammo.maxInHolder - ammo.currentAmmoInHolder;
        if (ammoAmount <= freeSpaceInCurrentMag)
        {
            ammo.incAmmo(ammoAmount);
        }
        else
        {
            ammo.incAmmo(freeSpaceInCurrentMag);
            ammoAmount -= freeSpaceInCurrentMag;
            // A leftover smaller than one holder is not kept.
            if (ammoAmount >= ammo.maxInHolder)
            {
                ammo.addHolder(ammoAmount / ammo.maxInHolder);
            }
        }
    }

    public virtual UnityEngine.GameObject getGameObject()
    {
        return gameObject;
    }

    public virtual void ForcedReload()
    {
        // Runs only when ammo remains, no reload is pending and the holder is not full. It then
        // flags a reload, which Update or Fire turns into a ReloadTime wait.
        if (ammo.isEnoughAmmo() && !ammo.inReload && ammo.currentAmmoInHolder < ammo.maxInHolder)
        {
            ammo.decAmmo(ammo.maxInHolder);
            ammo.inReload = true;
        }
    }

    public virtual void Main()
    {
    }
}
