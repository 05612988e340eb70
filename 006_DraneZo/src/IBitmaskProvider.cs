/*
 * Supplies a bitmask as an array of unsigned 32-bit words.
 */
using System;

internal interface IBitmaskProvider
{
	UInt32[] GetBitmask();
}
