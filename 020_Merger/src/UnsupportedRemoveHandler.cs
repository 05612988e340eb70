using System.IO;

internal sealed class UnsupportedRemoveHandler : FormatHandler
{
    public UnsupportedRemoveHandler()
    {
    }

    public Stream ProcessRemove(Stream stream, ClonedSource options)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934669217), options.GetFormat()));
    }
}
