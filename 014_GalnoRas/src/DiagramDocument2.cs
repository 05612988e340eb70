/*
 * Wraps a diagram loaded through the Aspose.Diagram library and adds caller-supplied font folders
 * to the ones the font manager reports. Load reads the diagram from the load stream using the
 * configured diagram file type, then assigns its font directories. Page count and document info
 * are then read from the loaded diagram.
 */
using System.Collections.Generic;
using System.Linq;

using Aspose.Diagram;

using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Diagram document.
/// </summary>
internal class DiagramDocument2 : LoadedDocument<Diagram>
{
    private readonly List<string> fontDirectories;

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramDocument2"/> class.
    /// </summary>
    internal DiagramDocument2(ConvertRequestBuilder builder, List<string> fontDirectories) : this(builder, fontDirectories, new ConverterRegistry())
    {
    }

    internal DiagramDocument2(ConvertRequestBuilder builder, List<string> fontDirectories, LoadSettings metadata) : base(builder, metadata)
    {
        // A null list is replaced by an empty one, so GetFontDirs can call Union without a null
        // check.
        this.fontDirectories = fontDirectories ?? new List<string>();
    }

    /// <inheritdoc/>
    public override void Load()
    {
        this.document = DocumentLoader2.LoadDiagram(this.LoadStream, (DiagramFileType)this.LoadOptions.FileType);
        this.document.FontDirs = this.GetFontDirs();
    }

    /// <inheritdoc/>
    public override IDocumentInfo GetDocumentInfo()
    {
        return new DiagramDocumentInfo(this.GetDocument(), this.Document, this.Document);
    }

    /// <inheritdoc/>
    public override int GetPageCount2()
    {
        return this.GetDocument().Pages.Count;
    }

    private string[] GetFontDirs()
    {
        // Union puts the custom folders first and drops duplicate entries from the combined list.
        return this.fontDirectories.Union(FontManager.GetFontDirectories()).ToArray();
    }
}
