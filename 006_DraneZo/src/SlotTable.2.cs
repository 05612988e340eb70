/// <summary>
/// Holds four ColorEntry slots and four packed longs, each keeping a 32-bit number in its low bits
/// and a flag at bit 32. ReadSlot returns 0 for an empty slot, or for a flagged slot when checkFlag
/// is set; otherwise it returns the low 32 bits. SetSlotValue and AddToPacked replace only the
/// number and keep the flag, while SetPacked stores the value as given and so clears the flag.
/// SetSlotValue needs SetSlot to have filled that index first.
/// </summary>
internal sealed class SlotTable {
    private ColorEntry[] entries = new ColorEntry[4];
    private long[] packed = new long[4];
    /// <summary>
    /// 2^32, the bit just above the 32 bits that valueMask keeps.
    /// </summary>
    private static long flagBit = 4294967296L;
    private static long valueMask = 4294967295L;
    public int ReadSlotZero(bool checkFlag) {
        return ReadSlot(0, checkFlag);
    }
    public int ReadSlotThree(bool checkFlag) {
        return ReadSlot(3, checkFlag);
    }
    public int ReadSlotOne(bool checkFlag) {
        return ReadSlot(1, checkFlag);
    }
    private int ReadSlot(int index, bool checkFlag) {
        if (entries[index] == null) {
            return 0;
        }
        if (checkFlag && (entries[index].timestamp & flagBit) != 0) {
            return 0;
        }
        return (int)(entries[index].timestamp & valueMask);
    }
    public static long ToLong(int value) {
        return value;
    }
    public int ReadPackedTwo(bool checkFlag) {
        return ReadPacked(2, checkFlag);
    }
    private int ReadPacked(int index, bool checkFlag) {
        // Returns the low 32 bits whatever checkFlag is.
        return (int)(packed[index] & valueMask);
    }
    public int ReadPackedThree(bool checkFlag) {
        return ReadPacked(3, checkFlag);
    }
    public int ReadPackedOne(bool checkFlag) {
        return ReadPacked(1, checkFlag);
    }
    public int ReadPackedZero(bool checkFlag) {
        return ReadPacked(0, checkFlag);
    }
    public int ReadSlotTwo(bool checkFlag) {
        return ReadSlot(2, checkFlag);
    }
    public void SetSlot(int index, int first, int second, System.Drawing.Color color) {
        entries[index] = new ColorEntry(first, second, color);
    }
    public void SetPacked(int index, int value) {
        packed[index] = Pack(value);
    }
    public void AddToPacked(int index, int value) {
        packed[index] = value + (packed[index] & flagBit);
    }
    public void SetSlotValue(int index, int value) {
        // Example: a timestamp of 0x100000005 and a value of 7 give 0x100000007, so a set flag
        // survives.
        entries[index].timestamp = value + (entries[index].timestamp & flagBit);
    }
    private static int Pack(int value) {
        return value;
    }
}
