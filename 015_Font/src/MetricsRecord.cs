/// <summary>
/// Immutable record of an ID and four 16-bit values (platform, encoding, language and flags). All
/// five are set once by the internal constructor and exposed only through getters.
/// </summary>
internal sealed class MetricsRecord
{
    private uint id;

    private ushort platformId;

    private ushort encodingId;

    private ushort languageId;

    private ushort flags;

    internal MetricsRecord(uint recordId, ushort platform, ushort encoding, ushort language, ushort recordFlags)
    {
        id = recordId;
        platformId = platform;
        encodingId = encoding;
        languageId = language;
        flags = recordFlags;
    }

    public uint GetId()
    {
        return id;
    }

    public ushort GetPlatformId()
    {
        return platformId;
    }

    public ushort GetEncodingId()
    {
        return encodingId;
    }

    public ushort GetLanguageId()
    {
        return languageId;
    }

    public ushort GetFlags()
    {
        return flags;
    }
}
