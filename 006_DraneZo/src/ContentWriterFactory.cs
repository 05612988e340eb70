/*
 * Filter stage that wraps the given stream in a WriteOnlyStream and, on Initialize, writes one
 * fixed decoded name and value pair.
 */
using System.IO;

sealed class ContentWriterFactory : IFilterStage
{
    internal override Stream WrapStream(Stream stream)
    {
        return new WriteOnlyStream(stream);
    }

    internal override void Initialize(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290619));
    }
}
