using System;
using System.IO;
using DraneZo;

/// <summary>
/// Provides object representation of a PDF document.
/// </summary>
/// <remarks>Provides functionality to load existing documents in to object
/// model. Application can work with object model without bothering about contents of PDF file.
/// Supports creation of new PDF file with object model.</remarks>
internal sealed class PdfDocumentFile : IResourceTable
{
    #region Fields

    private DocumentCore _document;

    #endregion

    #region Constructors
    /// <summary>
    /// Initialize Document from the file.
    /// </summary>
    /// <param name="inputFile">Input Path.</param>
    public PdfDocumentFile(string inputFile)
    {
        // The file stream is closed when this constructor returns, so the reader must take
        // everything it needs from it during construction.
        using (Stream stream = new FileStream(inputFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            _document = new PdfDocumentReader(stream);
        }
    }

    /// <summary>
    /// Initialize Document from a System.IO.Stream object.
    /// </summary>
    /// <param name="inputStream">Input Stream.</param>
    public PdfDocumentFile(Stream inputStream)
    {
        _document = new PdfDocumentReader(inputStream);
    }

    /// <summary>
    /// Initialize new instance of Document with specified Version.
    /// </summary>
    /// <param name="version">Document file specification Version.</param>
    public PdfDocumentFile(PdfVersion version)
    {
        // A new, empty in-memory stream is passed together with the version, so this document
        // starts with no content.
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        _document = new PdfDocumentReader(stream, version);
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Get low-level PDF Object Model of the document.
    /// </summary>
    public IRangeProvider3 GetTable()
    {
        return (IRangeProvider3)_document;
    }

    /// <summary>
    /// Save the modified PDF to file.
    /// </summary>
    /// <param name="outputPath">File location to save PDF to.</param>
    public void Load(string outputPath)
    {

        // FileMode.Create truncates an existing file at this path before anything is written.
        using (FileStream stream = new FileStream(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            Load(stream);
        }
    }

    /// <summary>
    /// Save the modified PDF to a Stream.
    /// </summary>
    /// <param name="outputStream">Stream to save PDF to.</param>
    public void Load(Stream outputStream)
    {
        IStreamWriter fsr = PdfObjectFactory.CreateStreamWriter(outputStream);
        fsr.GetInfo().SetEnabled(false);
        // Writing starts at offset 0, so the positions recorded for objects below are counted from
        // the start of the output.
        fsr.Seek(0L, SeekOrigin.Begin);

        IValueAccess dataWriter = PdfObjectFactory.CreateValueAccess();
        // The table's span is written before any object so that the objects follow it in the
        // output.
        dataWriter.SetValue(fsr, GetTable().GetSpan());
        foreach (ContentSpan obj in GetTable().GetParent().GetEntries())
        {
            // An entry is skipped here only when it is both removed and free; a removed entry that
            // is not free is still written.
            if (obj.GetRemoved() == 0 || !obj.IsFree())
            {
                // Null-value entries and entries with object id 0 are never written.
                if (obj.GetKind() != EntryKind.NullValue && obj.GetObjectId() != 0)
                {
                    IDrawingContext targetObject = GetTable().GetParent().GetObject(obj.GetObjectId(), obj.GetGeneration());
                    // An entry whose object cannot be resolved is skipped and keeps whatever
                    // position it already had.
                    if (targetObject != null)
                    {
                        long position = dataWriter.SetValue(fsr, targetObject);
                        // Each position must be recorded before the cross-reference table is
                        // written, because that table is built from these positions.
                        obj.SetPosition(position);
                    }
                }
            }
        }

        // Generate xref table and write it to file
        PdfObjectFactory.CreateValueAccess().SetValue(fsr, _document.GetXrefTable());
    }
    #endregion
}
