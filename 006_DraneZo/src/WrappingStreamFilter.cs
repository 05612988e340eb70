/*
 * Wraps each stream in a StreamWrapper and, when configuring, passes two table strings to
 * headers.arqg.
 */
using System.IO;

sealed class WrappingStreamFilter : StreamFilterBase
{
    internal override Stream WrapStream(Stream stream) => new StreamWrapper(stream);

    internal override void Configure(HeaderCollection headers)
    => headers.arqg(StringTable2.GetString2(-1499848996), StringTable2.GetString2(-1499849264));
}
