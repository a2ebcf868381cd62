/*
 * Lists serializable material kinds, with reactive and destructable combined as a fourth value.
 */
using System;

[Serializable]
public enum MaterialType
{
    basic = 0,
    reactive = 1,
    destructable = 2,
    reactive_destructable = 3,
}
