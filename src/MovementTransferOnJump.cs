/*
 * Enumerates serializable modes, by name, for carrying movement into a jump.
 */
using System;

[Serializable]
public enum MovementTransferOnJump
{
    None = 0,
    InitTransfer = 1,
    PermaTransfer = 2,
    PermaLocked = 3,
}
