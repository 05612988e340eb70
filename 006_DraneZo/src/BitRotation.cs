/*
 * Rotates 32- and 64-bit unsigned values by ORing a shift one way with a shift the other way by
 * the width minus the count, so bits that leave one end come back in at the other.
 */
using System;
using System.Runtime.CompilerServices;

internal static class BitRotation
{
    [MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
    public static uint RotateLeft(uint a, int b)
    { return a << b | a >> (32 - b); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
    public static ulong RotateLeft(ulong a, int b)
    { return a << b | a >> (64 - b); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
    public static uint RotateRight(uint a, int b)
    { return a >> b | a << (32 - b); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
    public static ulong RotateRight(ulong a, int b)
    { return a >> b | a << (64 - b); }
}
