/*
 * Holds one codec entry read from an ASF stream: a 16-bit codec type and three strings. The
 * setters are private, so FromReader is the only way the fields get filled.
 */
using GalnoRas.Metadata.Formats.Video;

internal sealed class AsfCodecInfo
{
    private AsfCodecType codecType;
    private string codecName;
    private string description;
    private string codecInfo;

    public AsfCodecType GetCodecType()
    {
        return codecType;
    }
    private void SetCodecType(AsfCodecType value)
    {
        codecType = value;
    }
    public string GetCodecName()
    {
        return codecName;
    }
    private void SetCodecName(string value)
    {
        codecName = value;
    }
    public string GetDescription()
    {
        return description;
    }
    private void SetDescription(string value)
    {
        description = value;
    }
    public string GetCodecInfo()
    {
        return codecInfo;
    }
    private void SetCodecInfo(string value)
    {
        codecInfo = value;
    }

    /// <summary>
    /// Reads in the stream's field order: type, name, description, then info. The last field uses
    /// ReadPrefixedString rather than the Unicode variant, so reordering these calls would misread
    /// every field after the change.
    /// </summary>
    public static AsfCodecInfo FromReader(BinaryStreamReader reader) {
        AsfCodecInfo info = new AsfCodecInfo();
        info.SetCodecType((AsfCodecType)reader.ReadUInt16());
        info.SetCodecName(reader.ReadPrefixedUnicodeString());
        info.SetDescription(reader.ReadPrefixedUnicodeString());
        info.SetCodecInfo(reader.ReadPrefixedString());
        return info;
    }

}
