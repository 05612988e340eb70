using Aspose.Zip.Rar;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Rar archive document
/// </summary>
sealed partial class RarArchiveWrapper : LoadedDocument<RarArchive>, IArchiveDocument, IDocumentSource, IDocument, System.IDisposable, IDisposableDocument, IDocumentLoader
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RarArchiveWrapper"/> class.
    /// </summary>
    /// <param name="builder"><see cref="ConvertRequestBuilder"/></param>
    internal RarArchiveWrapper(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry()) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="RarArchiveWrapper"/> class.
    /// </summary>
    /// <param name="builder"><see cref="ConvertRequestBuilder"/></param>
    /// <param name="settings"><see cref="LoadSettings"/></param>
    internal RarArchiveWrapper(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings) { }

    /// <summary>
    /// Saving entries back into the archive is not supported.
    /// </summary>
    /// <param name="entryName">Entry name</param>
    /// <param name="stream"><see cref="Stream"/></param>
    public void SaveAs(string entryName, Stream stream)
    {
        throw new System.NotImplementedException("This is an archive type and the Conversion API is not meant for archive conversion yet.");
    }

    /// <summary>
    /// Entries of the archive
    /// </summary>
    public IEnumerable<EntryRecord> GetArchiveEntries => GetDocument().Entries.Where(IsIncluded).Select(ToEntryRecord);
}
