/*
 * Plays this object's default animation clip whenever play is called.
 */
using System;
using UnityEngine;

[Serializable]
public class anim : UnityEngine.MonoBehaviour
{
    public anim()
    {
    }

    public virtual void play()
    {
        animation.Play();
    }

    public virtual void Main()
    {
    }
}
