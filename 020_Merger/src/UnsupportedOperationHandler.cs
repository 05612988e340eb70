using System.IO;

internal sealed class UnsupportedOperationHandler : ExporterBase
{
    public UnsupportedOperationHandler()
    {
    }

    public Stream RejectAddPassword(Stream stream, AddPasswordParameters options)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934669011), options.GetFormat()));
    }

    public Stream RejectUpdatePassword(Stream stream, LabeledSource options)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934669667), options.GetFormat()));
    }

    public Stream RejectLoadPassword(Stream stream, IDecryptOptions options)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934669712), options.GetFormat()));
    }

    public bool IsSupported(Stream stream, FileFormat2 format)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934669785), format));
    }
}
