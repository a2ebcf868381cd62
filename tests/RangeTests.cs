/*
 * Exercises weapons on a range scene. Host commands pick a gun, press and release fire, reload,
 * switch, add ammo and advance frames, and the tests read back ammo, labels, weapon status,
 * sounds, animations and spawned clones. A label shows rounds in the holder, a slash, then spare
 * holders. Fire intervals, reload length and effect timings are pinned to frame counts, so
 * changing a weapon's rates or durations moves these numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RangeTests : GameTest
{
    /// <summary>
    /// This index is zero-based, while the gun command counts from 1, so gun 1 is Weapon(0).
    /// </summary>
    static WeaponGeneric Weapon(int index) => Host.Manager.weapons[index].weaponScript;
    static WeaponsBasicUI Ui => Host.Manager.gameObject.GetComponent<WeaponsBasicUI>();
    static bool Playing(string objectName, string clip) => GameObject.Find(objectName).GetComponent<Animation>().IsPlaying(clip);

    [Fact]
    public void GunShowsOnlyTheChosenWeaponWithItsAmmo()
    {
        Host.Command("gun 2");
        Assert.Equal(new[] { false, true, false }, Host.Manager.weapons.Select(w => w.weaponScript.gameObject.activeSelf));
        Assert.Equal("30/2", Ui.primaryAmmoText.text);
        // The second label belongs to the chosen weapon, and the pistol leaves it empty.
        Assert.Equal("1/4", Ui.secondaryAmmoText.text);

        Host.Command("gun 1");
        Assert.Equal("12/3", Ui.primaryAmmoText.text);
        Assert.Equal("", Ui.secondaryAmmoText.text);
    }

    [Fact]
    public void HeldFireShootsAtFireRateThroughTheCrateIntoTheWall()
    {
        Host.Command("gun 1");
        Host.Command("touch 1");
        GameObject crate = GameObject.Find("crate");
        Assert.Equal(11, Weapon(0).ammo.currentAmmoInHolder);
        Assert.Equal(2f, crate.GetComponent<MaterialGeneric>().health);
        // The first round goes on the press itself. One round is spent and the crate is hit and
        // pushed along z before any frame runs.
        Assert.Equal(1f, crate.rigidbody.velocity.z);
        Host.Command("frames 29");
        Assert.Equal(11, Weapon(0).ammo.currentAmmoInHolder);
        Host.Command("frames 3");
        // A held trigger fires again after 30 to 32 frames.
        Assert.Equal(10, Weapon(0).ammo.currentAmmoInHolder);
        Host.Command("frames 32");
        // Assert.False on a GameObject holds once Unity has destroyed it. The third shot ends the
        // crate, and only the fourth reaches the wall and leaves a decal.
        Assert.False(crate);
        Assert.Equal(0, Spawned("decal"));
        Host.Command("frames 32");
        Assert.Equal(1, Spawned("decal"));

        Host.Command("touch 0");
        Host.Command("frames 64");
        // Four rounds went while the trigger was held. Release stops fire, so 64 more frames leave
        // 8.
        Assert.Equal(8, Weapon(0).ammo.currentAmmoInHolder);
        Assert.Equal("8/3", Ui.primaryAmmoText.text);
    }

    [Fact]
    public void LauncherFiresAMissileCopyAndReloadsItsNextHolder()
    {
        Host.Command("gun 3");
        Host.Command("touch 1");
        Host.Command("touch 0");
        GameObject missile = GameObject.Find("missile(Clone)");
        Assert.True(missile.activeSelf);
        // The shot flies as a copy of the missile object, with its speed and damage set on it.
        Assert.Equal(20f, missile.rigidbody.velocity.z);
        Assert.Equal(5f, missile.GetComponent<Missile>().damage);
        Assert.Equal("1/3", Ui.primaryAmmoText.text);

        Host.Command("frames 65");
        Assert.Equal(WeaponStatus.reload, Weapon(2).weaponStatus);
        Host.Command("frames 50");
        Assert.Equal(WeaponStatus.reload, Weapon(2).weaponStatus);
        Host.Command("frames 10");
        // The reload status lasts past frame 115 after the shot and ends by frame 125.
        Assert.Equal(WeaponStatus.idle, Weapon(2).weaponStatus);
        Assert.Equal(1, Spawned("missile"));
    }

    [Fact]
    public void MissileWeaponWithoutMissileLogsAndSpawnsNothing()
    {
        Host.Command("gun 3");
        Weapon(2).missile = null;
        Host.Command("touch 1");
        // The message names the weapon's object, here launcher.
        Assert.Equal(1, Logged("Bullet object is missed! Check: launcher"));
        Assert.Equal(0, Spawned("missile"));
    }

    [Fact]
    public void PistolShotAndForcedReloadDriveSoundsAnimationsAndShells()
    {
        Host.Command("gun 1");
        AudioSource sound = Weapon(0).audio;
        Assert.Equal("idle", sound.clip.name);
        Host.Command("touch 1");
        Host.Command("touch 0");
        Assert.Equal("fire", sound.clip.name);
        Assert.True(Playing("pistol", "pistolfire") && Playing("slider", "slide"));
        GameObject shell = GameObject.Find("shell(Clone)");
        Assert.Equal(1, Spawned("shell"));
        // The ejected shell is a copy turned 90 degrees about y and thrown at 2 along z.
        Assert.Equal(90f, shell.transform.rotation.eulerAngles.y);
        Assert.Equal(2f, shell.rigidbody.velocity.z);

        Host.Command("frames 100");
        Weapon(0).gameObject.GetComponent<WeaponSounds>().forceIdle = true;
        Host.Command("frames 1");
        // forceIdle brings the idle clip back within one frame.
        Assert.True(sound.isPlaying && sound.clip.name == "idle");
        Host.Command("reload");
        // Reloading at 11/3 fills the holder from a spare one, giving 12/2.
        Assert.Equal("12/2", Ui.primaryAmmoText.text);
        Assert.Equal(WeaponStatus.reload, Weapon(0).weaponStatus);
        Assert.True(sound.isPlaying && sound.clip.name == "reload");
        Assert.True(Playing("mag", "magout"));
        Host.Command("touch 1");
        // A press during a reload fires nothing.
        Assert.Equal("12/2", Ui.primaryAmmoText.text);
        Host.Command("touch 0");
        Host.Command("frames 65");
        Assert.Equal(WeaponStatus.idle, Weapon(0).weaponStatus);

        Host.Command("reload");
        // With a full holder, reload is ignored and no holder is spent.
        Assert.Equal("12/2", Ui.primaryAmmoText.text);
        Assert.Equal(WeaponStatus.idle, Weapon(0).weaponStatus);

        Host.Command("touch 1");
        Host.Command("touch 0");
        Host.Command("frames 100");
        Weapon(0).ForcedReload();
        Host.Command("touch 1");
        // ForcedReload reloads a holder that is not empty, turning 11 into 12 and spending a
        // spare. The press right after it fires nothing.
        Assert.Equal("12/1", Ui.primaryAmmoText.text);
    }

    [Fact]
    public void Mac11RestartsItsFireClipPerShotAndPlaysReload()
    {
        Host.Command("gun 2");
        Animation animation = Weapon(1).animation;
        Host.Command("touch 1");
        float firstShot = animation.playedAt;
        Host.Command("frames 7");
        Assert.True(animation.IsPlaying("mac11fire"));
        // playedAt moves forward while the trigger is held, so the fire clip restarts on each
        // shot, and a second shot comes within 7 frames.
        Assert.True(animation.playedAt > firstShot);

        Host.Command("touch 0");
        Host.Command("frames 10");
        Host.Command("reload");
        Assert.True(animation.IsPlaying("mac11reload"));
    }

    [Fact]
    public void AmmoPickupFillsTheHolderThenAddsWholeHolders()
    {
        Host.Command("gun 1");
        Host.Command("touch 1");
        Host.Command("touch 0");
        Host.Command("ammo 25");
        // At 11/3, 1 of the 25 rounds tops up the holder and the other 24 make two holders of 12,
        // giving 12/5.
        Assert.Equal("12/5", Ui.primaryAmmoText.text);
    }

    [Fact]
    public void WeaponSwitchesOnlyToAnotherWeaponWithAmmo()
    {
        Host.Command("gun 1");
        Weapon(2).ammo.currentAmmoInHolder = 0;
        Host.Command("weapon 2");
        // The launcher's empty holder blocks the switch to it, and choosing the current weapon
        // changes nothing.
        Host.Command("weapon 0");
        Assert.Equal(0, Host.Manager.activeWeapon);
        Host.Command("weapon 1");
        Assert.Equal(1, Host.Manager.activeWeapon);
        Assert.Equal("30/2", Ui.primaryAmmoText.text);
        // A switch hides the old weapon and relabels the ammo for the new one.
        Assert.False(Weapon(0).gameObject.activeSelf);
    }

    [Fact]
    public void MuzzleFlashFlickersWithinItsBounds()
    {
        Host.Command("gun 1");
        Transform flash = GameObject.Find("flash").transform;
        for (int frame = 0; frame < 200; frame++)
        {
            Engine.Frame();
            // The check runs on each of 200 frames, so any flicker value outside these bounds
            // shows up.
            Assert.InRange(flash.localScale.x, 0.5f, 1.5f);
            Assert.InRange(flash.localEulerAngles.z, 0f, 45f);
        }
    }

    [Fact]
    public void TraceGrowsAfterItsDelayThenTurnsOffAndRestartsFromMinZ()
    {
        Host.Command("gun 1");
        GameObject trace = GameObject.Find("trace");
        LineRenderer line = trace.GetComponent<LineRenderer>();
        Host.Command("frames 5");
        Assert.Equal(0f, line.GetPosition(1).z);
        Host.Command("frames 2");
        // The line's end stays at 0 for 5 frames and reaches 4 by frame 7.
        Assert.Equal(4f, line.GetPosition(1).z);

        trace.SetActive(false);
        trace.SetActive(true);
        Host.Command("frames 7");
        Assert.Equal(4f, line.GetPosition(1).z);
        Host.Command("frames 1");
        // After re-enabling, the end keeps its old z of 4 through the delay. It then jumps to the
        // minimum of 2 and grows by 2 each frame.
        Assert.Equal(2f, line.GetPosition(1).z);
        Host.Command("frames 4");
        Assert.Equal(10f, line.GetPosition(1).z);
        Host.Command("frames 1");
        Assert.False(trace.activeSelf);
        // One frame after reaching 10, the trace turns itself off and resets its end to 0.
        Assert.Equal(0f, line.GetPosition(1).z);
    }

    [Fact]
    public void PlayPlaysThePropsDefaultClip()
    {
        Host.Command("gun 1");
        Host.Command("play");
        Assert.True(Playing("prop", "spin"));
    }

    [Fact]
    public void ManagerWithoutWeaponsLogsEachFrameWithoutFailing()
    {
        Engine.Reset();
        new GameObject("player").AddComponent<WeaponManager>().weapons = new WeaponClass[0];
        for (int frame = 0; frame < 3; frame++)
            Engine.Frame();
        // Three frames give four messages, one more than a message per frame, and none of them
        // throws.
        Assert.Equal(4, Logged("There are no weapons attached to WeaponManager. Please check object: player"));
    }
}
