/// <summary>
/// Holds bytes and pad bits through ByteBuffer4. FromObject returns an existing instance, unwraps a
/// CertificateRecord through KeyOf and retries, maps null to null, and wraps anything else via
/// ByteBuffer4.GetInstance. FromEncoded first looks the value up in an OrderedKeyMap.
/// </summary>
internal sealed class KeyUsageExtension
    : ByteBuffer4
{
    public KeyUsageExtension(int usage)
        : base(usage)
    {
    }

    private KeyUsageExtension(ByteBuffer4 other)
        : base(other.GetBytes(), other.GetPadBits())
    {
    }

    public static KeyUsageExtension FromObject(object obj)
    {
        KeyUsageExtension usage = obj as KeyUsageExtension;
        if (usage != null)
            return usage;

        CertificateRecord record = obj as CertificateRecord;
        if (record != null)
            return FromObject(CertificateRecord.KeyOf(record));

        if (obj == null)
            return null;

        return new KeyUsageExtension(ByteBuffer4.GetInstance(obj));
    }

    public static KeyUsageExtension FromEncoded(OrderedKeyMap map)
    {
        return FromObject(OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey03));
    }

    public override string ToString()
    {
        byte[] rev = GetBytes();

        // A single byte prints as that byte. Otherwise bytes 0 and 1 are combined with byte 1 as
        // the high byte, so {0x80, 0x01} gives 0x0180, and any further bytes are ignored.
        if (rev.Length == 1)
        {
            return StringTable.GetString(-301730414) + (rev[0] & 0xff).ToString(StringTable.GetString(-301261523));
        }

        return StringTable.GetString(-301730414) + ((rev[1] & 0xff) << 8 | (rev[0] & 0xff)).ToString(StringTable.GetString(-301261523));
    }
}
