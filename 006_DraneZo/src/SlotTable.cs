/*
 * Stores four optional Slot objects and four packed longs, each read as its low 32 bits through
 * fixed-index accessors. Bit 32 acts as a flag: slot reads with checkFlag set return 0 when it is
 * on, and both setters replace the low bits while keeping that bit. Clone is shallow, so copies
 * share both arrays.
 */
using System;

internal sealed class SlotTable : ICloneable
{
    private long[] _packedValues;

    private Slot[] _slots;

    public SlotTable()
    {
        // Slots start null and read as 0; SetSlotValue needs a slot already in place at its index.
        _slots = new Slot[4];
        _packedValues = new long[4];
    }

    public object Clone()
    {
        object result;
        try
        {
            // MemberwiseClone copies the array references, not the arrays themselves.
            result = MemberwiseClone();
        }
        catch (Exception)
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// The accessor names do not follow index order: slot First reads index 2, Second 3, Third 1,
    /// Fourth 0; the packed accessors read First 3, Second 1, Third 0, Fourth 2.
    /// </summary>
    public int ReadSlotFirst(bool checkFlag)
    {
        return ReadSlot(2, checkFlag);
    }

    public int ReadSlotSecond(bool checkFlag)
    {
        return ReadSlot(3, checkFlag);
    }

    public int ReadSlotThird(bool checkFlag)
    {
        return ReadSlot(1, checkFlag);
    }

    public int ReadPackedFirst(bool checkFlag)
    {
        return ReadPacked(3, checkFlag);
    }

    public int ReadPackedSecond(bool checkFlag)
    {
        return ReadPacked(1, checkFlag);
    }

    public int ReadPackedThird(bool checkFlag)
    {
        return ReadPacked(0, checkFlag);
    }

    /// <summary>
    /// Returns the slot's separate Value field, not its packed bits.
    /// </summary>
    public int GetSlotValue(int index)
    {
        if (_slots[index] == null)
        {
            return 0;
        }
        return _slots[index].Value;
    }

    public int ReadSlotFourth(bool checkFlag)
    {
        return ReadSlot(0, checkFlag);
    }

    private int ReadSlot(int index, bool checkFlag)
    {
        if (_slots[index] == null)
        {
            return 0;
        }
        if (checkFlag && (_slots[index].PackedBits & 0x100000000L) != 0L)
        {
            return 0;
        }
        return (int)(_slots[index].PackedBits & 0xFFFFFFFFL);
    }

    private int ReadPacked(int index, bool checkFlag)
    {
        return (int)(_packedValues[index] & 0xFFFFFFFFL);
    }

    public int ReadPackedFourth(bool checkFlag)
    {
        return ReadPacked(2, checkFlag);
    }

    public void SetSlotValue(int index, int value)
    {
        // Example: bits 0x100000005 with value 7 become 0x100000007; a checked read then gives 0
        // and an unchecked read gives 7.
        _slots[index].PackedBits = value + (_slots[index].PackedBits & 0x100000000L);
    }

    public void SetPackedValue(int index, int value)
    {
        _packedValues[index] = value + (_packedValues[index] & 0x100000000L);
    }

    internal sealed class Slot : ICloneable
    {
        public int Value;

        public long PackedBits;

        public Slot(int value)
        {
            Value = value;
        }

        public object Clone()
        {
            object result;
            try
            {
                result = MemberwiseClone();
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }
    }
}
