/*
 * Reads a 16-bit flag word from a binary record and splits it into sixteen boolean fields, passing
 * the word and bit index n to BitHelper for flagn.
 */
using System.IO;

internal sealed class FlagsRecord2 : RecordBase
{
    private bool flag0;
    private bool flag1;
    private bool flag2;
    private bool flag3;
    private bool flag4;
    private bool flag5;
    private bool flag6;
    private bool flag7;
    private bool flag8;
    private bool flag9;
    private bool flag10;
    private bool flag11;
    private bool flag12;
    private bool flag13;
    private bool flag14;
    private bool flag15;
    protected override void ReadFlags(BinaryReader a)
    {
        // ReadUInt16 consumes two little-endian bytes, and the value is widened to uint for
        // BitHelper.
        uint num = a.ReadUInt16();
        flag0 = BitHelper.IsBitSet(num, 0);
        flag1 = BitHelper.IsBitSet(num, 1);
        flag2 = BitHelper.IsBitSet(num, 2);
        flag3 = BitHelper.IsBitSet(num, 3);
        flag4 = BitHelper.IsBitSet(num, 4);
        flag5 = BitHelper.IsBitSet(num, 5);
        flag6 = BitHelper.IsBitSet(num, 6);
        flag7 = BitHelper.IsBitSet(num, 7);
        flag8 = BitHelper.IsBitSet(num, 8);
        flag9 = BitHelper.IsBitSet(num, 9);
        flag10 = BitHelper.IsBitSet(num, 10);
        flag11 = BitHelper.IsBitSet(num, 11);
        flag12 = BitHelper.IsBitSet(num, 12);
        flag13 = BitHelper.IsBitSet(num, 13);
        flag14 = BitHelper.IsBitSet(num, 14);
        flag15 = BitHelper.IsBitSet(num, 15);
    }
}
