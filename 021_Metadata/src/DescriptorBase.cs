using System;
using GalnoRas.Metadata.Formats.Video;

internal abstract class DescriptorBase
{
    private string _name;

    private TelraraDescriptorType _type;

    private object _value;

    public string GetName()
    {
        return _name;
    }

    internal void SetName(string _name)
    {
        this._name = _name;
    }

    public TelraraDescriptorType GetDescriptorType()
    {
        return _type;
    }

    internal void SetDescriptorType(TelraraDescriptorType _type)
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
    /// Only Unicode, ByteArray and unknown types consume `length` bytes. Bool and DWord take 4
    /// bytes, QWord 8, Word 2 and Guid 16, regardless of length.
    /// </summary>
    protected static object ReadDescriptorValue(BinaryStreamReader reader, TelraraDescriptorType type, uint length)
    {
        if (type == TelraraDescriptorType.Unicode)
        {
            return reader.ReadString(length);
        }
        else if (type == TelraraDescriptorType.ByteArray)
        {
            return reader.ReadBytes(length);
        }
        else if (type == TelraraDescriptorType.Bool)
        {
            // A 4-byte value is read, and any non-zero value counts as true.
            return reader.ReadUInt32() != 0;
        }
        else if (type == TelraraDescriptorType.DWord)
        {
            return reader.ReadUInt32();
        }
        else if (type == TelraraDescriptorType.QWord)
        {
            return reader.ReadUInt64();
        }
        else if (type == TelraraDescriptorType.Word)
        {
            return reader.ReadUInt16();
        }
        else if (type == TelraraDescriptorType.Guid)
        {
            return new Guid(reader.ReadBytes(16));
        }
        else
        {
            // Unknown types are kept as raw bytes. Reading `length` bytes keeps the stream aligned
            // with the next descriptor.
            return reader.ReadBytes(length);
        }
    }
}
