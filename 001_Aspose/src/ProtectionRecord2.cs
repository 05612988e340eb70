internal sealed class ProtectionRecord2 : RecordBase
{
    /// <summary>
    /// Layout: 8 fixed bytes, then the string at offset 8, taking 4 bytes plus 2 per character. For
    /// example, 3 characters give 8 + 4 + 6 = 18 bytes.
    /// </summary>
    internal ProtectionRecord2(ValueTag tag)
    {
        this.syh = 2134;
        int size = 8;
        size += 4 + tag.acms.Length * 2;
        this.syg = new byte[size];
        this.syg[4] = tag.Tag;
        BinaryRecordCodec.WriteEmptyableString(this.syg, 8, tag.acms);
    }
}
