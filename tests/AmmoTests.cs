/*
 * Unit test of WeaponGeneric.AddAmmo on a bare weapon, with no scene or Host.
 */
using Xunit;

public class AmmoTests
{
    [Fact]
    public void PickupFillsHolderThenAddsOnlyWholeHolders()
    {
        var weapon = new UnityEngine.GameObject("rifle").AddComponent<WeaponGeneric>();
        weapon.ammo = new AmmoHolder { maxInHolder = 30, currentAmmoInHolder = 20, currentHoldersNum = 1 };
        // A holder at 20 of 30 takes 10 and leaves 65. Two whole holders of 30 go to the count,
        // and the last 5 shows up in neither value.
        weapon.AddAmmo(75);
        Assert.Equal(30, weapon.ammo.currentAmmoInHolder);
        Assert.Equal(3, weapon.ammo.currentHoldersNum);

        weapon.ammo.currentAmmoInHolder = 10;
        weapon.AddAmmo(15);
        Assert.Equal(25, weapon.ammo.currentAmmoInHolder);
        Assert.Equal(3, weapon.ammo.currentHoldersNum);
    }
}
