/*
 * Maps one-byte raw values to strings through a dictionary, and back again. InterpretValue returns
 * null unless the input is a single-byte array whose byte is a key. UninterpretValue searches the
 * entries for an equal string and returns its key as a one-byte array, or null if no entry
 * matches.
 */
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

internal class ByteMapInterpreter : ValueInterpreter, IEnumValueInterpreter
{
    private readonly Dictionary<byte, string> _enumValues;
    public override MetadataPropertyType InterpretedValueType => MetadataPropertyType.String;

    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }

    internal ByteMapInterpreter(Dictionary<byte, string> enumValues)
    {
        _enumValues = enumValues;
    }

    internal override PropertyValue InterpretValue(PropertyValue rawValue)
    {
        if (rawValue.Type == MetadataPropertyType.ByteArray)
        {
            byte[] bytes = (byte[])rawValue.RawValue;
            if (bytes.Length == 1)
            {
                if (_enumValues.ContainsKey(bytes[0]))
                {
                    return new PropertyValue(_enumValues[bytes[0]]);
                }
            }
        }
        return null;
    }

    internal override PropertyValue UninterpretValue(PropertyValue value)
    {
        if (value.Type == MetadataPropertyType.String)
        {
            string interpretedValue = (string)value.RawValue;
            // If several keys share the same string, the key returned is the first one the
            // dictionary enumerates.
            foreach (var item in _enumValues)
            {
                if (interpretedValue == item.Value)
                {
                    return new PropertyValue(new byte[] { item.Key });
                }
            }
        }
        return null;
    }
}
