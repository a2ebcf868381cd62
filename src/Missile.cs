using System;
using UnityEngine;

/// <summary>
/// Sits on the missile rigidbody's object and carries the damage of the weapon that fired it.
/// </summary>
[Serializable]
public class Missile : UnityEngine.MonoBehaviour
{
    public float damage;

    public virtual void setDamage(float missileDamage)
    {
        damage = missileDamage;
    }
}
