using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Custom document info.
/// </summary>
internal sealed class FileDocumentInfo : DocumentInfo
{
    public FileDocumentInfo(FileType fileType, long pagesCount) : base(fileType, pagesCount) {}
}
