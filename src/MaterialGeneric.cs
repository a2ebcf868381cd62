using System;
using UnityEngine;

/// <summary>
/// Anything a shot can hit. type decides whether the hit pushes the rigidbody, takes health, or
/// both; every type can take a decal.
/// </summary>
[Serializable]
public class MaterialGeneric : UnityEngine.MonoBehaviour
{
    public MaterialType type;
    public float health;
    public UnityEngine.GameObject decal;

    public virtual void applyDamage(float damage, UnityEngine.RaycastHit hit, bool createDecals)
    {
        if (createDecals && decal)
        {
            ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(decal, hit.point, UnityEngine.Quaternion.identity)).SetActive(true);
        }

        if ((type == MaterialType.reactive || type == MaterialType.reactive_destructable) && rigidbody)
        {
            rigidbody.AddForce((-hit.normal) * damage);
        }

        if (type == MaterialType.destructable || type == MaterialType.reactive_destructable)
        {
            health -= damage;
            if (health <= 0)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
