using System.IO;

internal sealed class UnsupportedRotateHandler : ConverterHandler
{
    public UnsupportedRotateHandler()
    {
    }

    public StreamResult ProcessRotate(Stream stream, IRotateOptions options)
    {
        throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934668873), options.GetFormat()));
    }
}
