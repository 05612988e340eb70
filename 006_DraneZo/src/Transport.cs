/*
 * Value type pairing an ICC tag signature with two unsigned integers. ToString appends each
 * through its own looked-up format string, in the order Tag, First, Second.
 */
using System.Text;

internal struct Transport
{
    public IccTagSignature Tag;
    public uint First;
    public uint Second;

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(StringTable5.Lookup(-845050361), Tag);
        builder.AppendFormat(StringTable5.Lookup(-845050338), First);
        builder.AppendFormat(StringTable5.Lookup(-845050325), Second);
        return builder.ToString();
    }
}
