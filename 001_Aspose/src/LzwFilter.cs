/*
 * Stream filter that wraps each given stream in an LzwCompressor and names itself from the string
 * table.
 */
using System.IO;

internal sealed class LzwFilter : StreamFilter
{
    protected override FilterStream CreateFilterStream(Stream stream)
    {
        return new LzwCompressor(stream);
    }

    protected override string GetFilterName()
    {
        return StringTable.xjd(-301247052);
    }
}
