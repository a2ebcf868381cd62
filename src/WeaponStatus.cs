/*
 * Weapon states that WeaponGeneric publishes for its sound and animation listeners.
 */
using System;

[Serializable]
public enum WeaponStatus
{
    none,
    idle,
    fire,
    reload,
}
