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
        if ((bool)animation)
        {
            WeaponStatus currentStatus = weaponStatus;
            if (currentStatus == WeaponStatus.fire)
            {
                if ((bool)fireAnimation)
                {
                    if (animation.IsPlaying(fireAnimation.name))
                    {
                        animation.Rewind(fireAnimation.name);
                    }

                    animation.Play(fireAnimation.name);
                    UnityEngine.Animation sliderAnimation;
                    // The slider plays its default clip on each shot.
                    sliderAnimation = (UnityEngine.Animation)slider.GetComponent(typeof(UnityEngine.Animation));
                    sliderAnimation.Play();
                }
            }
            else if (currentStatus == WeaponStatus.reload)
            {
                UnityEngine.Animation magAnimation;
                // The magazine plays its default clip while reloading.
                magAnimation = (UnityEngine.Animation)mag.GetComponent(typeof(UnityEngine.Animation));
                magAnimation.Play();
            }
        }
    }

    public virtual void Main()
    {
    }
}
