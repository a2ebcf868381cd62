using System;

/// <summary>
/// Rounds in the current holder and the spare holders. When the holder empties and a spare one is
/// left, that one is loaded and inReload is set, so WeaponGeneric carries out the reload.
/// </summary>
[Serializable]
public class AmmoHolder
{
    public int maxInHolder;
    public int currentAmmoInHolder;
    public int currentHoldersNum;
    public bool inReload;

    public virtual bool isEnoughAmmo()
    {
        return currentAmmoInHolder > 0;
    }

    public virtual void decAmmo()
    {
        decAmmo(1);
    }

    public virtual void decAmmo(int ammoAmount)
    {
        currentAmmoInHolder = Math.Max(0, currentAmmoInHolder - ammoAmount);
        if (currentAmmoInHolder == 0 && currentHoldersNum > 0)
        {
            currentHoldersNum--;
            currentAmmoInHolder = maxInHolder;
            inReload = true;
        }
    }

    public virtual void incAmmo(int ammoAmount)
    {
        currentAmmoInHolder += ammoAmount;
    }

    public virtual void addHolder(int holdersAmount)
    {
        currentHoldersNum += holdersAmount;
    }
}
