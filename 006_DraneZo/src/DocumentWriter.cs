using System;
using System.Collections.Generic;

/// <summary>
/// Writes a document section by section
/// </summary>
internal sealed class DocumentWriter
{
    /// <summary>
    /// Current page
    /// </summary>
    private int page = 1;

    /// <summary>
    /// Writer for the output stream
    /// </summary>
    private readonly AttributeWriter writer;

    /// <summary>
    /// Current page contents
    /// </summary>
    private PageContentWriter pageContents;

    /// <summary>
    /// Target document
    /// </summary>
    private readonly FileSaver document;

    /// <summary>
    /// Prefixes that have already been written
    /// </summary>
    private readonly List<string> prefixes = new List<string>();

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentWriter"/> class.
    /// </summary>
    /// <param name="stream">Output stream</param>
    /// <param name="fileName">File name</param>
    /// <param name="encoding">Encoding</param>
    public DocumentWriter(System.IO.Stream stream, string fileName, string encoding)
    {
        this.writer = new AttributeWriter(stream, true);
        this.document = new FileSaver(fileName, encoding);
        // The document header is written at construction, before any section can be opened.
        this.Initialize();
    }

    /// <summary>
    /// Closes current document
    /// </summary>
    public void Close()
    {
        // The output element is ended before the target document is finished.
        this.writer.EndDocument();
        this.document.__n186fdc7053c0afed21c59078();
    }

    /// <summary>
    /// opens a section
    /// </summary>
    /// <param name="width">width</param>
    /// <param name="height">height</param>
    public void BeginSection(float width, float height)
    {
        this.writer.StartElement(StringDecoder2.GetString(1580252012));

        // A new page writer is made for each section; GetSection returns the latest one, or null
        // before the first section.
        this.pageContents = new PageContentWriter(this.document, this.writer, false, false);

        this.pageContents.BeginPage(this.page, width, height);
    }

    /// <summary>
    /// Ends current section
    /// </summary>
    public void EndSection()
    {
        // The page must be closed before its enclosing element ends, or the output nesting breaks.
        this.pageContents.ClosePage();
        this.writer.EndElement();
        // Page numbers start at 1 and rise by one per finished section.
        this.page++;
    }

    /// <summary>
    /// Writes an entry once for each prefix.
    /// </summary>
    /// <param name="entry">The entry.</param>
    public void WriteEntry(LabeledPoint entry)
    {
        // Prefixes are tracked across the whole document, not per section, so a prefix gets a
        // label only in the first section where it appears. The list search is linear in the
        // number of prefixes.
        if (!this.prefixes.Contains(entry.GetPrefix()))
        {
            // Needs an open section; calling this before BeginSection fails on a null page writer.
            this.pageContents.WriteLabel(this.document.GetAlias(entry.GetPrefix()), entry.GetPosition());

            this.prefixes.Add(entry.GetPrefix());
        }
    }

    /// <summary>
    /// Initializes the writer
    /// </summary>
    private void Initialize()
    {
        this.writer.StartDocument(StringDecoder2.GetString(1580251868));

        this.writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580884137));
    }

    /// <summary>
    /// Gets the current section writer.
    /// </summary>
    /// <returns>The section writer</returns>
    public PageContentWriter GetSection()
    {
        return this.pageContents;
    }

    /// <summary>
    /// Gets the options of the document.
    /// </summary>
    /// <returns>The options</returns>
    public RecordMetadata GetRoot()
    {
        return this.document.GetOptions();
    }
}
