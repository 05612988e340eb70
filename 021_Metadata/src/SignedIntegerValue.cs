using GalnoRas.Metadata.Common;

/// <summary>
///  Represents a signed 64-bit integer value.
/// </summary>
internal sealed class SignedIntegerValue : BinaryPayload<long>
{

    /// <summary>
    /// Gets the data type of the value.
    /// </summary>
    public override ElementDataType GetDataType()
    {
        return ElementDataType.SignedInteger;
    }

    /// <summary>
    /// Reads the numeric value from the raw data.
    /// </summary>
    public override long GetSourceValue()
    {
        // Decoded again from the raw data on every call; nothing is cached.
        return ByteConverter.ReadLong(this.GetRawData());
    }

    /// <summary>
    /// Gets the literal value representation of the property value.
    /// </summary>
    public override string GetIdentifier()
    {
        // Formatted with the current culture, e.g. -5 becomes "-5".
        return this.GetSourceValue().ToString();
    }
}  
