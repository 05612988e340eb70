internal sealed partial class WorkbookReader2
{
    private readonly SequenceWrapper3 sequence;
    private readonly SignerInfoSequence book;
    private readonly SourceWrapper2 options;
    private readonly ExternalLinks externalLinks;
    /// <summary>
    /// Holds only a back-reference to its owning reader.
    /// </summary>
    private sealed class OwnerLink : ISourcedValue
    {
        private readonly WorkbookReader2 owner;

        internal OwnerLink(WorkbookReader2 owner)
        {
            this.owner = owner;
        }
    }

    /// <summary>
    /// Both public constructors convert their input with ConversionHelpers.aabo and hand the result
    /// to another constructor.
    /// </summary>
    public WorkbookReader2(byte[] buffer)
        : this(ConversionHelpers.aabo(buffer))
    {
    }

    public WorkbookReader2(System.IO.Stream stream)
        : this(ConversionHelpers.aabo(stream))
    {
    }

    public SignerInfoSequence Book()
    {
        return book;
    }

    public SourceWrapper2 Options()
    {
        return options;
    }

    /// <summary>
    /// Returns vcg() of the book's key provider.
    /// </summary>
    public FunctionWrapper GetTheme()
    {
        return Book().GetKeyProvider().vcg();
    }

    /// <summary>
    /// Returns null when the book has no optional items; otherwise it wraps them with
    /// RendererExtensions.AsRenderer.
    /// </summary>
    public KeyedEntries GetFirstFormat()
    {
        Chain pane = Book().GetOptionalItems();
        if (pane == null)
        {
            return null;
        }

        return RendererExtensions.AsRenderer(pane);
    }

    /// <summary>
    /// Works like GetFirstFormat, but starts from the book's trailer instead.
    /// </summary>
    public KeyedEntries GetLastFormat()
    {
        Chain panes = Book().GetTrailer();
        if (panes == null)
        {
            return null;
        }

        return RendererExtensions.AsRenderer(panes);
    }
}
