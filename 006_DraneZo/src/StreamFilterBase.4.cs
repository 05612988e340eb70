/*
 * Returns a filtered Stream for an input Stream, and configures a MarkupWriter.
 */
using DraneZo;
using System.IO;
using System.IO.Compression;

internal abstract class StreamFilterBase
{
    internal abstract Stream Filter(Stream p0);

    internal abstract void Configure(MarkupWriter p0);
}
