/*
 * Holds a record's name, flags, length and offset. The flags byte splits into a six-bit type code
 * and an unshifted two-bit category of 0, 64, 128 or 192.
 */
using System;

internal sealed class RecordHeader
{
    private byte _flags;

    private string _name;

    private uint _length;

    private uint _offset;

    internal string GetName()
    {
        return _name;
    }

    internal void SetName(string value)
    {
        _name = value;
    }

    internal byte GetFlags()
    {
        return _flags;
    }

    internal void SetFlags(byte value)
    {
        _flags = value;
    }

    internal uint GetLength()
    {
        return _length;
    }

    internal void SetLength(uint value)
    {
        _length = value;
    }

    internal uint GetOffset()
    {
        return _offset;
    }

    internal void SetOffset(uint value)
    {
        _offset = value;
    }

    /// <summary>
    /// For flags 0xC5 the type code is 5 and the category 192.
    /// </summary>
    internal uint GetTypeCode()
    {
        return (uint)(_flags & 0x3F);
    }

    internal uint GetCategory()
    {
        return (uint)(_flags & 0xC0);
    }

    /// <summary>
    /// The name must be set first, or Equals throws. For two specific names only category 192 means
    /// no payload; for any other name only category 0 does.
    /// </summary>
    internal bool HasPayload()
    {
        uint category = GetCategory();
        if (_name.Equals(StringDecoder2.GetString(1580594183)) || _name.Equals(StringDecoder2.GetString(1580594200)))
        {
            if (category == 192)
            {
                return false;
            }
        }
        else if (category == 0)
        {
            return false;
        }

        return true;
    }
}
