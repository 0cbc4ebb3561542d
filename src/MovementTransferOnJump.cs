/*
 * Serializable set of four options, None through PermaLocked, numbered 0 to 3.
 */
using System;

[Serializable]
public enum MovementTransferOnJump
{
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
