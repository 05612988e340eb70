/// <summary>
/// Pairs a required version, rejected when null, with an optional payload; parsing reads the
/// version as integer text from the first child's content, and reads a payload only when exactly
/// two children exist.
/// </summary>
internal sealed class VersionInfo
{
    private readonly Position2 version;

    private readonly NodePair3 payload;

    public VersionInfo(Position2 version, NodePair3 payload)
    {
        if (version == null)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077579));
        }

        this.version = version;
        this.payload = payload;
    }

    public VersionInfo(AsnElement sequence)
    {
        version = new Position2(int.Parse(new BindingResult(sequence[0].EncodeContent()).ToString()));
        if (sequence.GetChildCount() == 2L)
        {
            payload = new NodePair3(sequence[1]);
        }
    }

    public Position2 GetVersionNumber()
    {
        return version;
    }

    public NodePair3 GetPayload()
    {
        return payload;
    }
}
