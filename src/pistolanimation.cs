/*
 * Animates a pistol from the sibling WeaponGeneric's weaponStatus. On each shot frame it restarts
 * the body's fire clip and plays the slider's own Animation. On reload frames it plays the
 * magazine's Animation. mag and slider are separate objects, and each must carry an Animation
 * component.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UnityEngine.Animation))]
[RequireComponent(typeof(WeaponGeneric))]
[AddComponentMenu("EasyWeapons/WeaponFX/Weapon Animation ")]
public class pistolanimation : UnityEngine.MonoBehaviour
{
    public UnityEngine.AnimationClip fireAnimation;
    public UnityEngine.GameObject mag;
    public UnityEngine.GameObject slider;

    private WeaponGeneric weaponScript;

    private WeaponStatus weaponStatus;

    public pistolanimation()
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
                    // Rewinding makes rapid shots restart the fire clip rather than continue it.
                    if (animation.IsPlaying(fireAnimation.name))
                    {
                        animation.Rewind(fireAnimation.name);
                    }

                    animation.Play(fireAnimation.name);
                    // The slider's Animation is looked up on every shot, and the slider moves only
                    // when fireAnimation is set.
                    UnityEngine.Animation sliderAnimation = (UnityEngine.Animation)slider.GetComponent(typeof(UnityEngine.Animation));
                    sliderAnimation.Play();
                }
            }
            else if (weaponStatus == WeaponStatus.reload)
            {
                // Reload status lasts many frames, so the magazine animation is told to play on
                // each of them.
                UnityEngine.Animation magAnimation = (UnityEngine.Animation)mag.GetComponent(typeof(UnityEngine.Animation));
                magAnimation.Play();
            }
        }
    }

    public virtual void Main()
    {
    }
}
