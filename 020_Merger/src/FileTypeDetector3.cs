using System.IO;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Exceptions;

internal sealed class FileTypeDetector3 : FileTypeDetectorBase
{
    /// <summary>
    /// Initialize new instance of the FileTypeDetector class.
    /// </summary>
    public FileTypeDetector3(IFileTypeDetector documentMetaData)
        : base(documentMetaData)
    { }

    /// <summary>
    /// Detect file type.
    /// </summary>
    /// <param name="stream">Stream to check.</param>
    /// <param name="options">Options for load document.</param>
    /// <returns>File type.</returns>
    public override FileType DetectFileType(Stream stream, ILoadOptions options)
    {
        // An explicit type in the options wins over content detection; null options or Unknown
        // fall back to the base detector.
        if (options != null && options.Type != FileType.Unknown)
        {
            return options.Type;
        }
        return base.DetectFileTypeCore(stream, options);
    }

}
