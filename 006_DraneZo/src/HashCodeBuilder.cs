/*
 * Combines the hash codes of several values into one 32-bit hash. This can be done in one static
 * Combine call for one to eight values, or step by step through Add and ToHashCode on a struct
 * instance. Values are mixed into four lanes in blocks of four with Round, leftovers are folded in
 * one at a time with QueueRound, and MixFinal scatters the bits at the end. Both paths follow the
 * same steps, so they give the same result for the same values in the same order. Null values
 * contribute 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#nullable disable

internal struct HashCodeBuilder
{
    private uint state1;

    private uint state2;

    private uint state3;

    private uint state4;

    /// <summary>
    /// The first three values of each block of four wait here until the fourth arrives. They are
    /// also the leftovers that ToHashCode folds in.
    /// </summary>
    private uint queued1;

    private uint queued2;

    private uint queued3;

    /// <summary>
    /// Number of values added so far. Its low two bits give the position inside the current block
    /// of four.
    /// </summary>
    private uint length;

    /// <summary>
    /// Taken from Environment.TickCount once per process, so hash codes differ from run to run and
    /// should not be stored or compared across processes.
    /// </summary>
    private static readonly uint seed = CreateSeed();

    private static uint CreateSeed()
    {
        return (uint)Environment.TickCount;
    }

    public static int Combine<T1>(T1 value1)
    {
        uint hash1 = (uint)(((object)value1 != null) ? value1.GetHashCode() : 0);
        // Fewer than four values skip the lanes entirely. The empty-state value plus 4 times the
        // count is folded with each value in turn, here plus 4 for one value.
        return (int)MixFinal(QueueRound(MixEmptyState() + 4u, hash1));
    }

    public static int Combine<T1, T2>(T1 value1, T2 value2)
    {
        uint hash1 = (uint)(((object)value1 != null) ? value1.GetHashCode() : 0);
        uint hash2 = (uint)(((object)value2 != null) ? value2.GetHashCode() : 0);
        return (int)MixFinal(QueueRound(QueueRound(MixEmptyState() + 8u, hash1), hash2));
    }

    public static int Combine<T1, T2, T3>(T1 value1, T2 value2, T3 value3)
    {
        uint hash1 = (uint)(((object)value1 != null) ? value1.GetHashCode() : 0);
        uint hash2 = (uint)(((object)value2 != null) ? value2.GetHashCode() : 0);
        uint hash3 = (uint)(((object)value3 != null) ? value3.GetHashCode() : 0);
        return (int)MixFinal(QueueRound(QueueRound(QueueRound(MixEmptyState() + 12u, hash1), hash2), hash3));
    }

    public static int Combine<T1, T2, T3, T4>(T1 value1, T2 value2, T3 value3, T4 value4)
    {
        uint hash1 = (uint)((((object)value1 != null) ? value1.GetHashCode() : 0));
        uint hash2 = (uint)((((object)value2 != null) ? value2.GetHashCode() : 0));
        uint hash3 = (uint)((((object)value3 != null) ? value3.GetHashCode() : 0));
        uint hash4 = (uint)((((object)value4 != null) ? value4.GetHashCode() : 0));
        // Exactly four values fill one lane each. The count term 16 is added after the lanes are
        // merged.
        InitializeState(out var s1, out var s2, out var s3, out var s4);
        s1 = Round(s1, hash1);
        s2 = Round(s2, hash2);
        s3 = Round(s3, hash3);
        s4 = Round(s4, hash4);
        return (int)MixFinal(MixState(s1, s2, s3, s4) + 16);
    }

    public static int Combine<T1, T2, T3, T4, T5>(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5)
    {
        uint hash1 = (uint)((((object)value1 != null) ? value1.GetHashCode() : 0));
        uint hash2 = (uint)((((object)value2 != null) ? value2.GetHashCode() : 0));
        uint hash3 = (uint)((((object)value3 != null) ? value3.GetHashCode() : 0));
        uint hash4 = (uint)((((object)value4 != null) ? value4.GetHashCode() : 0));
        uint hash5 = (uint)((((object)value5 != null) ? value5.GetHashCode() : 0));
        InitializeState(out var s1, out var s2, out var s3, out var s4);
        s1 = Round(s1, hash1);
        s2 = Round(s2, hash2);
        s3 = Round(s3, hash3);
        s4 = Round(s4, hash4);
        // The fifth value does not start a new block, so it is folded in as a leftover after the
        // merge. ToHashCode does the same when five values were added.
        return (int)MixFinal(QueueRound(MixState(s1, s2, s3, s4) + 20, hash5));
    }

    public static int Combine<T1, T2, T3, T4, T5, T6>(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6)
    {
        uint hash1 = (uint)((((object)value1 != null) ? value1.GetHashCode() : 0));
        uint hash2 = (uint)((((object)value2 != null) ? value2.GetHashCode() : 0));
        uint hash3 = (uint)((((object)value3 != null) ? value3.GetHashCode() : 0));
        uint hash4 = (uint)((((object)value4 != null) ? value4.GetHashCode() : 0));
        uint hash5 = (uint)((((object)value5 != null) ? value5.GetHashCode() : 0));
        uint hash6 = (uint)((((object)value6 != null) ? value6.GetHashCode() : 0));
        InitializeState(out var s1, out var s2, out var s3, out var s4);
        s1 = Round(s1, hash1);
        s2 = Round(s2, hash2);
        s3 = Round(s3, hash3);
        s4 = Round(s4, hash4);
        return (int)MixFinal(QueueRound(QueueRound(MixState(s1, s2, s3, s4) + 24, hash5), hash6));
    }

    public static int Combine<T1, T2, T3, T4, T5, T6, T7>(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7)
    {
        uint hash1 = (uint)((((object)value1 != null) ? value1.GetHashCode() : 0));
        uint hash2 = (uint)((((object)value2 != null) ? value2.GetHashCode() : 0));
        uint hash3 = (uint)((((object)value3 != null) ? value3.GetHashCode() : 0));
        uint hash4 = (uint)((((object)value4 != null) ? value4.GetHashCode() : 0));
        uint hash5 = (uint)((((object)value5 != null) ? value5.GetHashCode() : 0));
        uint hash6 = (uint)((((object)value6 != null) ? value6.GetHashCode() : 0));
        uint hash7 = (uint)((((object)value7 != null) ? value7.GetHashCode() : 0));
        InitializeState(out var s1, out var s2, out var s3, out var s4);
        s1 = Round(s1, hash1);
        s2 = Round(s2, hash2);
        s3 = Round(s3, hash3);
        s4 = Round(s4, hash4);
        return (int)MixFinal(QueueRound(QueueRound(QueueRound(MixState(s1, s2, s3, s4) + 28, hash5), hash6), hash7));
    }

    public static int Combine<T1, T2, T3, T4, T5, T6, T7, T8>(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8)
    {
        uint hash1 = (uint)((((object)value1 != null) ? value1.GetHashCode() : 0));
        uint hash2 = (uint)((((object)value2 != null) ? value2.GetHashCode() : 0));
        uint hash3 = (uint)((((object)value3 != null) ? value3.GetHashCode() : 0));
        uint hash4 = (uint)((((object)value4 != null) ? value4.GetHashCode() : 0));
        uint hash5 = (uint)((((object)value5 != null) ? value5.GetHashCode() : 0));
        uint hash6 = (uint)((((object)value6 != null) ? value6.GetHashCode() : 0));
        uint hash7 = (uint)((((object)value7 != null) ? value7.GetHashCode() : 0));
        uint hash8 = (uint)((((object)value8 != null) ? value8.GetHashCode() : 0));
        InitializeState(out var s1, out var s2, out var s3, out var s4);
        s1 = Round(s1, hash1);
        s2 = Round(s2, hash2);
        s3 = Round(s3, hash3);
        s4 = Round(s4, hash4);
        s1 = Round(s1, hash5);
        s2 = Round(s2, hash6);
        s3 = Round(s3, hash7);
        s4 = Round(s4, hash8);
        // Eight values fill two full blocks, so each lane is rounded twice and no leftovers
        // remain.
        return (int)MixFinal(MixState(s1, s2, s3, s4) + 32);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void InitializeState(out uint s1, out uint s2, out uint s3, out uint s4)
    {
        // The four lanes start from the seed offset by different constants, so identical inputs in
        // different lanes give different states.
        s1 = seed + 2654435761u + 2246822519u;
        s2 = seed + 2246822519u;
        s3 = seed;
        s4 = seed - 2654435761u;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint Round(uint state, uint input)
    {
        // Multiplies the input, adds it to the lane, rotates left by 13 bits and multiplies again.
        // uint arithmetic wraps modulo 2^32 in C#'s default unchecked context.
        return BitRotation.RotateLeft(state + input * 2246822519u, 13) * 2654435761u;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint QueueRound(uint hash, uint queuedValue)
    {
        return BitRotation.RotateLeft(hash + queuedValue * 3266489917u, 17) * 668265263;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint MixState(uint s1, uint s2, uint s3, uint s4)
    {
        // Each lane is rotated by a different amount (1, 7, 12, 18) before adding, so lanes
        // holding equal values still contribute differently.
        return BitRotation.RotateLeft(s1, 1) + BitRotation.RotateLeft(s2, 7) + BitRotation.RotateLeft(s3, 12) + BitRotation.RotateLeft(s4, 18);
    }

    private static uint MixEmptyState()
    {
        return seed + 374761393;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint MixFinal(uint hash)
    {
        // Alternating xor-with-shift and multiplication spreads every input bit over the whole
        // result.
        hash ^= hash >> 15;
        hash *= 2246822519u;
        hash ^= hash >> 13;
        hash *= 3266489917u;
        hash ^= hash >> 16;
        return hash;
    }

    public void Add<T>(T value)
    {
        // Because this is a mutable struct, a copy keeps its own state, and Adds made to a copy do
        // not reach the original.
        Add((!((object)value == null)) ? value.GetHashCode() : 0);
    }

    public void Add<T>(T value, IEqualityComparer<T> comparer)
    {
        Add((!((object)value == null)) ? ((comparer != null) ? comparer.GetHashCode(value) : value.GetHashCode()) : 0);
    }

    private void Add(int value)
    {
        uint hash = (uint)value;
        // previousLength is the count before this value. Positions 0, 1 and 2 store the value in a
        // queue slot, and position 3 completes a block.
        uint previousLength = length++;
        uint position = previousLength & 3u;
        if (position == 0u)
        {
            queued1 = hash;
            return;
        }
        if (position == 1u)
        {
            queued2 = hash;
            return;
        }
        if (position == 2u)
        {
            queued3 = hash;
            return;
        }
        // Lanes are initialized only when the first block completes (previousLength 3), and later
        // blocks continue from the existing lanes. For example, after five Adds the first four
        // have been rounded into the lanes and the fifth sits in queued1.
        if (previousLength == 3u)
        {
            InitializeState(out state1, out state2, out state3, out state4);
        }
        state1 = Round(state1, queued1);
        state2 = Round(state2, queued2);
        state3 = Round(state3, queued3);
        state4 = Round(state4, hash);
    }

    public int ToHashCode()
    {
        // Reads the state without changing it, so more values can be added afterward and a later
        // call reflects them.
        uint currentLength = length;
        uint position = currentLength & 3u;
        // Fewer than four values never touched the lanes, so the empty-state value is used in
        // their place. For five values, the result is the merged lanes plus 5 * 4 = 20, then
        // queued1 folded in, which matches Combine with five arguments.
        uint hash = ((currentLength < 4) ? MixEmptyState() : MixState(state1, state2, state3, state4));
        hash += currentLength * 4;
        if (position > 0)
        {
            hash = QueueRound(hash, queued1);
            if (position > 1)
            {
                hash = QueueRound(hash, queued2);
                if (position > 2)
                {
                    hash = QueueRound(hash, queued3);
                }
            }
        }
        hash = MixFinal(hash);
        return (int)hash;
    }

    /// <summary>
    /// The Obsolete error flag turns any direct call into a compile error. The runtime throw
    /// handles calls made through object, such as when the struct is boxed.
    /// </summary>
    [Obsolete("HashCode is a mutable struct and should not be compared with other HashCodes. Use ToHashCode to retrieve the computed hash code.", true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        throw new NotSupportedException(StringDecoder2.GetString(1580244577));
    }

    [Obsolete("HashCode is a mutable struct and should not be compared with other HashCodes.", true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1580244509));
    }
}
