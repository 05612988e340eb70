/*
 * A stream filter that wraps each given stream in a DecodingStream and reports its filter name
 * through the string table.
 */
using System.IO;

internal sealed class BinaryReaderFactory : StreamFilter
{
    public BinaryReaderFactory()
    {
    }

    [BoolFlag(true)]
    protected override FilterStream CreateFilterStream(Stream stream)
    {
        return new DecodingStream(stream);
    }

    protected override string GetFilterName()
    {
        return StringTable.GetString(-301247418);
    }
}
