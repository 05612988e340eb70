using System;
using GalnoRas.Metadata.Formats.Raw;

/// <summary>
/// Byte tag value format implementation.
/// </summary>
internal sealed class ByteArrayValue : ValueHolder<byte[]>
{
    /// <summary>
    /// Provides string representation of property value.
    /// </summary>
    public override string GetTypeName()
    {
        // The identifier is the hex text of the whole stored byte array.
        return ValueConverter.BytesToHexString(GetValue());
    }
}
