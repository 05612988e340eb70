/*
 * Reads a code table from big-endian input in one pass at construction and then exposes its header
 * fields, an eight-byte flag set and a map from codes to values. Read must take the fields in the
 * order shown, because each call advances the reader.
 */
using System;
using System.Collections.Generic;

internal sealed class EncodingTable2
{
    private ushort _version;
    private int _checksum;
    private TableFormat _format;
    private TableStyle _style;
    private int _firstCode;
    private int _lastCode;
    private FlagBits _cipher;
    private Dictionary<int, int> _codeMap;
    private bool _enabled = true;

    public EncodingTable2(ReaderAdapter reader)
    {
        Read(reader);
    }

    private void Read(ReaderAdapter reader)
    {
        // The first UInt16 is read and discarded, so the version comes from the second one.
        reader.ReadBigEndianUInt16();
        _version = reader.ReadBigEndianUInt16();
        _format = (TableFormat)(reader.ReadByte() & 255);
        _style = (TableStyle)(reader.ReadByte() & 255);
        _firstCode = reader.ReadBigEndianUInt16();
        _lastCode = reader.ReadBigEndianUInt16();
        byte[] cipherBytes = new byte[8];
        for (int i = 0; i < 8; i++)
        {
            // Each of the eight bytes is passed through BitUtil.ReverseBits8 before it goes into
            // the FlagBits.
            cipherBytes[i] = BitUtil.ReverseBits8(reader.ReadByte());
        }
        _cipher = new FlagBits(cipherBytes);
        // One UInt16 is read for each code from first to last inclusive, so first 32 and last 34
        // read three values, and a value of 65535 leaves that code out of the map; if last is
        // below first, the capacity is negative and the constructor throws.
        _codeMap = new Dictionary<int, int>(_lastCode - _firstCode + 1);
        for (int code = _firstCode; code <= _lastCode; code++)
        {
            int value = reader.ReadBigEndianUInt16();
            if (value != 65535)
            {
                _codeMap.Add(code, value);
            }
        }
        Console.WriteLine();
    }

    public int GetChecksum()
    {
        return _checksum;
    }

    internal TableFormat GetFormat()
    {
        return _format;
    }

    internal TableStyle GetStyle()
    {
        return _style;
    }

    public int GetFirstCode()
    {
        return _firstCode;
    }

    public int GetLastCode()
    {
        return _lastCode;
    }

    internal FlagBits GetCipher()
    {
        return _cipher;
    }

    public bool GetEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool enabled)
    {
        _enabled = enabled;
    }

    /// <summary>
    /// Returns the table's own dictionary, so any change a caller makes shows up here.
    /// </summary>
    public Dictionary<int, int> GetCodeMap()
    {
        return _codeMap;
    }
}
