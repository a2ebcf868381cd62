/*
 * Plays weapon audio by polling the sibling WeaponGeneric's weaponStatus every frame and picking a
 * clip for the shared AudioSource. The idle clip plays while idle, the fire clip on shot frames
 * and the reload clip during reloads. Status none starts nothing, so the current clip plays to its
 * end.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UnityEngine.AudioSource))]
[RequireComponent(typeof(WeaponGeneric))]
[AddComponentMenu("EasyWeapons/WeaponFX/WeaponSound")]
public class WeaponSounds : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip idleSound;
    public UnityEngine.AudioClip fireSound;
    public UnityEngine.AudioClip reloadSound;
    public bool breakFireSound;
    public bool forceIdle;

    private WeaponGeneric weaponScript;

    /// <summary>
    /// This is a per-frame copy of the weapon's status, refreshed at the top of Update.
    /// </summary>
    private WeaponStatus weaponStatus;

    public WeaponSounds()
    {
        breakFireSound = true;
    }

    public virtual void Start()
    {
        weaponScript = (WeaponGeneric)gameObject.GetComponent(typeof(WeaponGeneric));
        // Turning off playOnAwake leaves every clip choice to Update.
        audio.playOnAwake = false;
    }

    public virtual void Update()
    {
        weaponStatus = weaponScript.weaponStatus;
        if (audio)
        {
            // While idle, the idle clip restarts whenever the source falls silent. forceIdle cuts
            // another clip short for it.
            if (weaponStatus == WeaponStatus.idle)
            {
                if (!audio.isPlaying)
                {
                    audio.clip = idleSound;
                    audio.Play();
                }
                else if (forceIdle && audio.clip != idleSound)
                {
                    audio.Stop();
                }
            }
            else if (weaponStatus == WeaponStatus.fire)
            {
                // With breakFireSound, every shot frame restarts the fire clip and cuts the
                // previous sound. Without it, a shot made while any clip is playing stays silent.
                if (breakFireSound)
                {
                    audio.clip = fireSound;
                    audio.Play();
                }
                else if (!audio.isPlaying)
                {
                    audio.clip = fireSound;
                    audio.Play();
                }
            }
            else if (weaponStatus == WeaponStatus.reload)
            {
                // Reload status lasts several frames, so the clip is replaced only when silent or
                // different. A clip shorter than the reload replays.
                if (!audio.isPlaying || audio.clip != reloadSound)
                {
                    audio.clip = reloadSound;
                    audio.Play();
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
