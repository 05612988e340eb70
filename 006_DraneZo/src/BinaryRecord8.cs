/*
 * Reads and writes one fixed-size binary record through the base class's ReadContent and
 * WriteContent hooks. It holds an int, a uint, nine shorts, a flag byte and one more byte. Several
 * flags and an item array are exposed through getters and setters. Reading decodes the flag bits
 * and sizes the item array from them, and writing packs the same bits back in the same order.
 */
using System.IO;

internal sealed class BinaryRecord8 : BinaryRecord10
{
    private int _index;
    private uint _hashCode;
    private short[] _src;
    private bool _bitmapPattern;
    private bool _transparentBackground;
    private bool _halftoneOpt;
    private byte _randomSeed;
    private PropertyTable[] _OrderBitmap;

    public bool GetIsHidden()
    {
        return _transparentBackground;
    }

    public void SetIsHidden(bool a)
    {
        _transparentBackground = a;
    }

    public PropertyTable[] GetItems()
    {
        return _OrderBitmap;
    }

    public void SetItems(PropertyTable[] a)
    {
        _OrderBitmap = a;
    }

    public int GetVersion()
    {
        return _index;
    }

    public void SetVersion(int a)
    {
        _index = a;
    }

    public uint GetChecksum()
    {
        return _hashCode;
    }

    public void SetChecksum(uint a)
    {
        _hashCode = a;
    }

    public short[] GetSamples()
    { return _src; }

    public void SetSamples(short[] a)
    {
        _src = a;
    }

    public bool GetIsSingleItem()
    {
        return _bitmapPattern;
    }

    public void SetIsSingleItem(bool a)
    {
        _bitmapPattern = a;
    }

    public bool GetIsLocked()
    {
        return _halftoneOpt;
    }

    public void SetIsLocked(bool a)
    {
        _halftoneOpt = a;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // Field order matches WriteContent exactly. That is 4 + 4 + 9×2 + 1 + 1 = 28 bytes in all.
        _index = reader.ReadInt32();
        _hashCode = reader.ReadUInt32();
        // The count of nine is fixed on read, but WriteContent writes whatever length _src has, so
        // a set array of another length changes the written size.
        _src = new short[9];
        for (int i = 0; i < _src.Length; i++)
            _src[i] = reader.ReadInt16();
        // Only bits 0x1, 0x4 and 0x10 are kept; any other set bits are lost and written back as
        // zero. For example, 0x15 sets all three flags.
        byte boolFlags = reader.ReadByte();
        _bitmapPattern = ((boolFlags & 0x1) == 0x1);
        // The item array is only sized here (1 slot when bit 0x1 is set, else 9) with null
        // entries; its contents are neither read nor written by this record.
        if (_bitmapPattern)
        {
            _OrderBitmap = new PropertyTable[1];
        }
        else
        {
            _OrderBitmap = new PropertyTable[9];
        }
        _transparentBackground = ((boolFlags & 0x4) == 0x4);
        _halftoneOpt = ((boolFlags & 0x10) == 0x10);
        // This byte has no accessor; it is only carried from read to write.
        _randomSeed = reader.ReadByte();
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(_index);
        writer.Write(_hashCode);
        foreach (short shortPart in _src)
            writer.Write(shortPart);

        byte boolFlags = (byte)((_bitmapPattern ? 0x1 : 0) |
                            (_transparentBackground ? 0x4 : 0) |
                (_halftoneOpt ? 0x10 : 0));

        writer.Write(boolFlags);
        writer.Write(_randomSeed);
    }
}
