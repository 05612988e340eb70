/*
 * A binary property whose identifier is built from its byte value. Short values are spelled out
 * byte by byte, and longer or null values are reported by their length. The object passed to
 * SetValue is kept in its own field, and GetRawValue returns that object.
 */
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Property holding a binary value.
/// </summary>
internal sealed class BinaryValueProperty : BinaryPayload<byte[]>
{
    private object rawValue;

    [SpecialName]
    public override ElementDataType GetDataType()
    {
        return ElementDataType.Binary;
    }

    [SpecialName]
    public override byte[] GetSourceValue()
    {
        return GetValue();
    }

    public object GetRawValue()
    {
        return rawValue;
    }

    public override void SetValue(object value)
    {
        rawValue = value;
    }

    public override string GetIdentifier()
    {
        var value = GetSourceValue();
        // Values of up to 16 bytes are written out byte by byte after a prefix from the string
        // table. The builder's capacity is the length plus 2.
        if (value != null && value.Length <= 16)
        {
            var builder = new StringBuilder(StringTable.GetTagName(-510351340), value.Length + 2);
            for (int i = 0; i < value.Length; i++)
            {
                builder.Append(value[i].ToString(StringTable.GetTagName(-510349341)));
            }
            return builder.ToString();
        }
        // A null value counts as length 0, so a null value and a 17-byte value both take this
        // path.
        return string.Format(StringTable.GetTagName(-510349333), value != null ? value.Length : 0);
    }
}
