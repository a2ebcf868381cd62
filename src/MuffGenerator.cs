/*
 * Spawns an active copy of the muff template at this object's position and rotation, then turns it
 * by muffRotation. If the copy has a rigidbody, it is launched at muffSpeed. Start does this once
 * when activateOnAwake is set. WeaponGeneric's Activate broadcast also reaches Activate when this
 * component sits on the weapon or a child of it.
 */
using System;
using UnityEngine;

[Serializable]
public class MuffGenerator : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject muff;
    public float muffSpeed;
    public UnityEngine.Vector3 muffRotation;
    public bool activateOnAwake;

    private float nextFire;

    public MuffGenerator()
    {
        muffSpeed = 1f;
    }

    public virtual void Start()
    {
        if (activateOnAwake)
        {
            Activate();
        }
    }

    public virtual void Activate()
    {
        UnityEngine.GameObject newMuff = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(muff, transform.position, transform.rotation);
        // Activating the copy lets a disabled template still yield a visible, running object.
        newMuff.SetActive(true);
        newMuff.transform.Rotate(muffRotation);
        if (newMuff.rigidbody)
        {
            // Direction comes from the generator's forward axis, not the rotated copy's, so
            // muffRotation changes orientation only.
            newMuff.rigidbody.velocity = ((transform.forward) * muffSpeed);
        }
    }

    public virtual void Main()
    {
    }
}
