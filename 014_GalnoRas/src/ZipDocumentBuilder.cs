using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class ZipDocumentBuilder : DocumentProducer
{
    #region Overrides of DocumentProducer

    /// <summary>
    /// Gets all file formats for which this builder is able to build <see cref = "IDocument"/>.
    /// </summary>
    public static readonly IEnumerable<FileType> CanBuild = new FileType[]{CompressionFileType.Zip};

    /// <summary>
    /// A Zip build yields an entry-exporting document rather than a loaded archive.
    /// </summary>
    public override IDocument CreateLoadableDocument()
    {
        return new ArchiveEntryExporter();
    }

    #endregion
}
