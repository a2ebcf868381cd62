/*
 * Shows ammo for the WeaponManager's active weapon every frame as rounds in holder over holder
 * count, for example 12/3. The secondary weapon gets the same format, or an empty text when the
 * entry has none.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("EasyWeapons/WeaponManager UI")]
[RequireComponent(typeof(WeaponManager))]
public class WeaponsBasicUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin guiSkin;
    public UnityEngine.GUIText primaryAmmoText;
    public UnityEngine.GUIText secondaryAmmoText;

    private WeaponManager weaponManager;

    /// <summary>
    /// This is re-read from the manager every frame, so a weapon switch shows up at once.
    /// </summary>
    private WeaponClass currentWeapon;

    public WeaponsBasicUI()
    {
    }

    public virtual void Start()
    {
        weaponManager = (WeaponManager)GetComponent(typeof(WeaponManager));
    }

    public virtual void Update()
    {
        currentWeapon = weaponManager.weapons[weaponManager.activeWeapon];
        // primaryAmmoText must be assigned, and secondaryAmmoText too, because both are written
        // every frame.
        primaryAmmoText.text = currentWeapon.weaponScript.ammo.currentAmmoInHolder.ToString() + "/" + currentWeapon.weaponScript.ammo.currentHoldersNum.ToString();
        if (currentWeapon.secondaryWeaponScript)
        {
            secondaryAmmoText.text = currentWeapon.secondaryWeaponScript.ammo.currentAmmoInHolder.ToString() + "/" + currentWeapon.secondaryWeaponScript.ammo.currentHoldersNum.ToString();
        }
        else
        {
            secondaryAmmoText.text = string.Empty;
        }
    }

    public virtual void Main()
    {
    }
}
