/*
 * Plays weapon animations by polling the sibling WeaponGeneric's weaponStatus every frame. On a
 * shot it restarts the fire clip from the beginning, and during a reload it plays the reload clip.
 * Other states leave the current animation running.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UnityEngine.Animation))]
[RequireComponent(typeof(WeaponGeneric))]
[AddComponentMenu("EasyWeapons/WeaponFX/Weapon Animation ")]
public class mac11animation : UnityEngine.MonoBehaviour
{
    public UnityEngine.AnimationClip fireAnimation;
    public UnityEngine.AnimationClip reloadAnimation;

    private WeaponGeneric weaponScript;

    private WeaponStatus weaponStatus;

    public mac11animation()
    {
    }

    public virtual void Start()
    {
        weaponScript = (WeaponGeneric)gameObject.GetComponent(typeof(WeaponGeneric));
    }

    public virtual void Update()
    {
        weaponStatus = weaponScript.weaponStatus;
        if (animation)
        {
            if (weaponStatus == WeaponStatus.fire)
            {
                if (fireAnimation)
                {
                    // Rewinding makes a quick follow-up shot start the fire clip again from its
                    // first frame.
                    if (animation.IsPlaying(fireAnimation.name))
                    {
                        animation.Rewind(fireAnimation.name);
                    }

                    animation.Play(fireAnimation.name);
                }
            }
            else if (weaponStatus == WeaponStatus.reload)
            {
                // Unlike the fire clip, reloadAnimation has no null check, so it must be assigned.
                animation.Play(reloadAnimation.name);
            }
        }
    }

    public virtual void Main()
    {
    }
}
