/*
 * Declares the serializable character movement states, from idle through jumping.
 */
using System;
using UnityEngine;

[Serializable]
public enum CharacterState
{
    Idle = 0,
    Walking = 1,
    Trotting = 2,
    Running = 3,
    Jumping = 4,
}
