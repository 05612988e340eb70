/// <summary>
/// Produces its text form by joining three fixed strings around the ComputeResultCode value and the
/// Details set, whose text is omitted when Details is null.
/// </summary>
internal sealed class DiagnosticInfo : DiagnosticMessage
{
    public override string ToString()
    {
        int code = ComputeResultCode();
        BitSet details = Details;
        return string.Concat(
            StringDecoder2.GetString(1580708178),
            code.ToString(),
            StringDecoder2.GetString(1580708109),
            details == null ? null : details.ToString(),
            StringDecoder2.GetString(1580704161));
    }
}
