/*
 * Selects between WeaponGeneric's raycast shot and its spawned-missile shot.
 */
using System;

[Serializable]
public enum WeaponType
{
    projective = 0,
    missile = 1,
}
