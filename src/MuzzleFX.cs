/*
 * Makes a muzzle flash flicker by giving it a new random scale and a random z roll every frame.
 * The x and y rotation are left unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class MuzzleFX : UnityEngine.MonoBehaviour
{
    public float scaleParam;
    public UnityEngine.Vector3 scaleVector;
    public float rotationSpeed;

    public MuzzleFX()
    {
        scaleParam = 0.5f;
        scaleVector = (UnityEngine.Vector3.one);
        rotationSpeed = 0.5f;
    }

    public virtual void Update()
    {
        // The factor lies between scaleParam and three times scaleParam; the default 0.5 gives 0.5
        // to 1.5.
        transform.localScale = ((scaleVector) * UnityEngine.Random.Range(scaleParam, (scaleParam * 3)));
        // The roll ranges from 0 to 90 × rotationSpeed degrees, so the default 0.5 gives 0 to 45.
        float randomZRotation = UnityEngine.Random.Range(0f, (90f * rotationSpeed));
        // The whole euler vector is copied and written back because a single component of the
        // property cannot be set in place.
        UnityEngine.Vector3 eulerAngles = transform.localEulerAngles;
        eulerAngles.z = randomZRotation;
        transform.localEulerAngles = eulerAngles;
    }

    public virtual void Main()
    {
    }
}
