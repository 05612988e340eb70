using System;
using System.IO;

/// <summary>
/// A 16-bit type code with its value; only type 1, an ObjectSerializer, is accepted.
/// </summary>
internal sealed class TypedValue3
{
    //fields
    private short dataType;
    private object dataValue;

    public TypedValue3(short type, object val)
    {
        // IsValid throws for any type code other than 1 before the value is checked.
        if (!IsValid(type, val))
        {
            throw new ArgumentException(
                "Invalid IRecordDataVal type or value",
                "type");
        }
        this.dataType = type;
        this.dataValue = val;
    }

    /// <summary>
    /// Returns the data type of the value
    /// </summary>
    public short ValueType()
    {
        return this.dataType;
    }

    /// <summary>
    /// Returns the value
    /// </summary>
    public object GetValue()
    {
        return this.dataValue;
    }

    /// <summary>
    /// Returns the value as the record data type 1
    /// </summary>
    public ObjectSerializer GetPayload()
    {
        if (!IsValid(1, this.dataValue))
        {
            throw new InvalidOperationException(
                "The value doesn't match the data type");
        }
        return (ObjectSerializer) this.dataValue;
    }

    /// <summary>
    /// Writes the value to the supplied stream
    /// </summary>
    /// <param name="stream">The stream to write the data to</param>
    public void Write(Stream stream)
    {
        // The type code is written before the value; types other than 1 throw after the code is
        // already in the stream.
        BinaryHelper3.WriteInt16(this.dataType, stream);
        if (this.dataType == 1)
        {
            ((ObjectSerializer) this.dataValue).Write(stream);
        }
        else
        {
            throw new ShortCodeException(80);
        }
    }

    /// <summary>
    /// Reads the value from the supplied stream
    /// </summary>
    /// <param name="stream">The stream to read the data from</param>
    public static TypedValue3 ReadValue(Stream stream)
    {
        // The type code comes first; an unknown code throws before any value bytes are read.
        short type = BinaryHelper3.ReadInt16(stream);

        object val;
        switch (type)
        {
            case 1:
                val = ObjectSerializer.Read(stream);
                break;
            default:
                throw new ShortCodeException(50);
        }
        return new TypedValue3(type, val);
    }

    private static bool IsValid(short type, object val)
    {
        switch (type)
        {
            case 1:
                return val is ObjectSerializer;
            default:
                // Unknown codes throw instead of returning false, so callers never see false for
                // them.
                throw new ArgumentException("Unkown Data type", "type");
        }
    }
}
