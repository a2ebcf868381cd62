/*
 * WeaponClass groups a caption, a primary and a secondary WeaponGeneric, an activation key and an
 * enabled flag. WeaponManager keeps one weapon's GameObject visible at a time. Start hides all
 * weapons, shows activeWeapon, then switches to the weapon stored under the one-based "selectgun"
 * PlayerPrefs key. While the "touch" key holds 1, each frame starts the active weapon's Fire
 * coroutine, and the weapon's own cooldown decides which calls actually shoot.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponClass
{
    public string caption;
    public WeaponGeneric weaponScript;
    public WeaponGeneric secondaryWeaponScript;
    public UnityEngine.KeyCode activationKey;
    public bool enabled;

    public WeaponClass()
    {
        enabled = true;
    }
}

[Serializable]
[AddComponentMenu("EasyWeapons/WeaponManager ")]
public class WeaponManager : UnityEngine.MonoBehaviour
{
    public WeaponClass[] weapons;
    public int activeWeapon;
    public UnityEngine.KeyCode fireKey;
    public UnityEngine.KeyCode secondaryFireKey;
    public UnityEngine.KeyCode reloadKey;
    public bool isFPS;

    public WeaponManager()
    {
        fireKey = UnityEngine.KeyCode.Mouse0;
        secondaryFireKey = UnityEngine.KeyCode.Mouse1;
        reloadKey = UnityEngine.KeyCode.R;
        isFPS = true;
    }

    public virtual void Start()
    {
        if (weapons.Length > 0)
        {
            for (int weaponIndex = 0; weaponIndex < weapons.Length; weaponIndex++)
            {
                // Each weapon must have a primary weaponScript, or this loop throws.
                weapons[weaponIndex].weaponScript.getGameObject().SetActive(false);
            }

            // activeWeapon must be a valid index at start.
            weapons[activeWeapon].weaponScript.getGameObject().SetActive(true);
        }
        else
        {
            UnityEngine.Debug.Log("There are no weapons attached to WeaponManager. Please check object: " + gameObject.name);
        }

        // The stored value is one-based: 2 selects index 1. It is expected to lie between 1 and
        // weapons.Length.
        ChangeWeapon((PlayerPrefs.GetInt("selectgun") - 1));
    }

    public virtual void Update()
    {
        if (weapons.Length > 0)
        {
            if (PlayerPrefs.GetInt("touch") == 1)
            {
                // A new Fire coroutine starts on every frame that touch is held; calls that arrive
                // during the cooldown only end with status none.
                StartCoroutine_Auto(weapons[activeWeapon].weaponScript.Fire());
            }
        }
        else
        {
            UnityEngine.Debug.Log("There are no weapons attached to WeaponManager. Please check object: " + gameObject.name);
        }
    }

    public virtual void ChangeWeapon(int weaponIndex)
    {
        // Switching requires the target to be hidden, which makes reselecting the current weapon
        // do nothing, and the target must have ammo.
        if (!weapons[weaponIndex].weaponScript.getGameObject().activeSelf && weapons[weaponIndex].weaponScript.ammo.isEnoughAmmo())
        {
            weapons[activeWeapon].weaponScript.getGameObject().SetActive(false);
            activeWeapon = weaponIndex;
            weapons[activeWeapon].weaponScript.getGameObject().SetActive(true);
        }
    }

    /// <summary>
    /// Splits ammo the same way as WeaponGeneric.AddAmmo, but always on the active weapon. With
    /// maxInHolder 10, 4 loaded and 25 added: 6 fill the holder and 19/10 = 1 holder is added.
    /// </summary>
    public virtual void AddAmmoToWeapon(int ammoAmount)
    {
        int freeSpaceInCurrentMag = (weapons[activeWeapon].weaponScript.ammo.maxInHolder - weapons[activeWeapon].weaponScript.ammo.currentAmmoInHolder);
        if (ammoAmount <= freeSpaceInCurrentMag)
        {
            weapons[activeWeapon].weaponScript.ammo.incAmmo(ammoAmount);
        }
        else
        {
            weapons[activeWeapon].weaponScript.ammo.incAmmo(freeSpaceInCurrentMag);
            ammoAmount -= freeSpaceInCurrentMag;
            if (ammoAmount >= weapons[activeWeapon].weaponScript.ammo.maxInHolder)
            {
                weapons[activeWeapon].weaponScript.ammo.addHolder((ammoAmount / weapons[activeWeapon].weaponScript.ammo.maxInHolder));
            }
        }
    }

    public virtual void Main()
    {
    }
}
