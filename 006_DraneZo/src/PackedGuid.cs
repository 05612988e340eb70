using System.Text;

/// <summary>
/// Six 16-bit parts. ToString formats each one with its own format string, in field order.
/// </summary>
internal struct PackedGuid
{
    public ushort part1;
    public ushort part2;
    public ushort part3;
    public ushort part4;
    public ushort part5;
    public ushort part6;

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(StringTable2.GetString2(-1499764329), part1);
        builder.AppendFormat(StringTable2.GetString2(-1499764346), part2);
        builder.AppendFormat(StringTable2.GetString2(-1499764312), part3);
        builder.AppendFormat(StringTable2.GetString2(-1499764392), part4);
        builder.AppendFormat(StringTable2.GetString2(-1499764406), part5);
        builder.AppendFormat(StringTable2.GetString2(-1499764354), part6);
        string result = builder.ToString();
        return result;
    }
}
