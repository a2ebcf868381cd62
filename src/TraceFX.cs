/*
 * Animates a LineRenderer tracer. After ActivityTime seconds, its second point moves out along
 * local z from minZ, growing by speed each frame. Once it reaches maxZ, the length resets and the
 * object disables itself. OnEnable rearms the delay, so every re-enable replays the sequence.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UnityEngine.LineRenderer))]
public class TraceFX : UnityEngine.MonoBehaviour
{
    public float ActivityTime;
    public float minZ;
    public float maxZ;
    public float speed;

    private UnityEngine.LineRenderer Trace;

    private float RemainActivityTime;

    private float z;

    public TraceFX()
    {
        ActivityTime = 0.1f;
    }

    public virtual void Start()
    {
        Trace = (UnityEngine.LineRenderer)gameObject.GetComponent(typeof(UnityEngine.LineRenderer));
        z = minZ;
        // OnEnable runs before Start on the first enable, so these values are set twice.
        RemainActivityTime = (Time.time + ActivityTime);
    }

    public virtual void Update()
    {
        if (RemainActivityTime <= Time.time)
        {
            // Growth is per frame, not per second. With minZ 0, maxZ 10 and speed 3, the drawn
            // lengths are 3, 6, 9 and 12, then the reset. The last length can overshoot maxZ by up
            // to speed.
            if (z < maxZ)
            {
                z += speed;
            }
            else
            {
                z = minZ;
                gameObject.SetActive(false);
            }

            // This still runs on the frame the object disables itself, which puts the point back
            // at minZ for the next enable.
            Trace.SetPosition(1, (new UnityEngine.Vector3(0f, 0f, z)));
        }
    }

    /// <summary>
    /// Resets the length and the delay when re-enabled so each trace grows from minZ after
    /// ActivityTime.
    /// </summary>
    public virtual void OnEnable()
    {
        z = minZ;
        RemainActivityTime = (Time.time + ActivityTime);
    }

    public virtual void Main()
    {
    }
}
