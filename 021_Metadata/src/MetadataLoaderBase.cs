/*
 * Rewinds the stream to its start, then lets a subclass build the root package; any exception
 * thrown while loading is caught and turned into a null result.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

internal abstract class MetadataLoaderBase
{
    internal RootMetadataPackage Load(Stream dataStream, LoadOptions loadOptions)
    {
        try
        {
            dataStream.Seek(0L, SeekOrigin.Begin);
            return LoadPackage(dataStream, loadOptions);
        }
        catch
        {
        }
        return null;
    }

    internal abstract FileFormat GetFileFormat();

    protected abstract RootMetadataPackage LoadPackage(Stream dataStream, LoadOptions loadOptions);
}
