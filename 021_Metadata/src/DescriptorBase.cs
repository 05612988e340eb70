/*
 * Base for named, typed descriptor entries that each hold one decoded value as an object.
 * Subclasses fill the name, type and value through the internal setters. The static helper decodes
 * the value bytes, and the descriptor type decides how they are read.
 */
using System;
using GalnoRas.Metadata.Formats.Video;

internal abstract class DescriptorBase
{
    private string _name;

    private AsfDescriptorType _type;

    private object _value;

    public string GetName()
    {
        return _name;
    }

    internal void SetName(string _name)
    {
        this._name = _name;
    }

    public AsfDescriptorType GetDescriptorType()
    {
        return _type;
    }

    internal void SetDescriptorType(AsfDescriptorType _type)
    {
        this._type = _type;
    }

    public object GetDescriptorValue()
    {
        return _value;
    }

    internal void SetDescriptorValue(object _value)
    {
        this._value = _value;
    }

    /// <summary>
    /// Only the Unicode, byte-array and fallback branches use length. Bool reads four bytes and
    /// gives true for any nonzero value, Guid always takes 16 bytes, and the numeric kinds read
    /// their fixed widths whatever length says.
    /// </summary>
    protected static object ReadDescriptorValue(BinaryStreamReader reader, AsfDescriptorType type, uint length)
    {
        if (type == AsfDescriptorType.Unicode)
        {
            return reader.ReadString(length);
        }
        else if (type == AsfDescriptorType.ByteArray)
        {
            return reader.ReadBytes(length);
        }
        else if (type == AsfDescriptorType.Bool)
        {
            return reader.ReadUInt32() != 0;
        }
        else if (type == AsfDescriptorType.DWord)
        {
            return reader.ReadUInt32();
        }
        else if (type == AsfDescriptorType.QWord)
        {
            return reader.ReadUInt64();
        }
        else if (type == AsfDescriptorType.Word)
        {
            return reader.ReadUInt16();
        }
        else if (type == AsfDescriptorType.Guid)
        {
            return new Guid(reader.ReadBytes(16));
        }
        else
        {
            return reader.ReadBytes(length);
        }
    }
}
