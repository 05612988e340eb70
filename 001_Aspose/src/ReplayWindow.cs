/*
 * Tracks which sequence numbers have been seen by keeping the highest accepted number and a 64-bit
 * mask in which bit d marks the number d below it. IsReplay only tests and changes nothing, Accept
 * records a number, and Reset reseeds the window so the given number and every number before it
 * count as seen.
 */
using System;

internal sealed class ReplayWindow
{
    ulong seenBits;
    long highestSequence = -1L;
    public ReplayWindow()
    {
    }
    internal bool IsReplay(long sequence)
    {
        // The mask keeps the low 48 bits, so negative numbers and numbers of 2^48 or more count as
        // replays.
        if((sequence & 281474976710655L) != sequence)
        {
            return true;
        }
        // A number above the highest is never a replay; at or below it, only the last 64 positions
        // are tracked, so anything 64 or more behind is rejected.
        if(sequence <= highestSequence)
        {
            long distance = highestSequence - sequence;
            if(distance >= 64L)
            {
                return true;
            }
            if(((long)seenBits & 1L << (int)distance) != 0L)
            {
                return true;
            }
        }

        return false;
    }
    internal void Accept(long sequence, out bool isNewest)
    {
        if((sequence & 281474976710655L) != sequence)
        {
            throw new ArgumentException(StringTable.xjd(-301650873), StringTable.xjd(-301650508));
        }
        // An old number inside the window only sets its bit, one 64 or more behind changes
        // nothing, and both report isNewest as false.
        if(sequence <= highestSequence)
        {
            long distance = highestSequence - sequence;
            if(distance < 64L)
            {
                seenBits |= 1ul << (int)distance;
            }
            isNewest = false;
            return;
        }
        // Example: with highest 10, accepting 13 shifts the mask by 3 and sets bit 0, so 10 moves
        // to bit 3; a jump of 64 or more clears every older bit.
        long advance = sequence - highestSequence;
        if(advance >= 64L)
        {
            seenBits = 1ul;
        }
        else
        {
            seenBits <<= (int)advance;
            seenBits |= 1ul;
        }
        highestSequence = sequence;
        isNewest = true;
    }
    internal void Reset(long sequence)
    {
        if((sequence & 281474976710655L) != sequence)
        {
            throw new ArgumentException(StringTable.xjd(-301650873), StringTable.xjd(-301650527));
        }
        highestSequence = sequence;
        // For 5 the shift is 58, leaving six set bits for 0 through 5; from 63 upward all 64 bits
        // are set.
        seenBits = ulong.MaxValue >> (int)Math.Max(0L, 63L - sequence);
    }
}
