/*
 * A fallback producer that declares no buildable types and throws FileTypeNotSupportedException
 * whenever Build is called.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;

internal sealed class UnsupportedFileBuilder : DocumentProducer
{
    /// <summary>
    /// The array is empty, so no file type is advertised.
    /// </summary>
    public static readonly IEnumerable<FileType> CanBuild = new FileType[0];

    public override IDocument Build()
    {
        throw new FileTypeNotSupportedException(UnknownErr.NotSupported);
    }

    public static UnsupportedFileBuilder Create()
    {
        return new UnsupportedFileBuilder();
    }
}
