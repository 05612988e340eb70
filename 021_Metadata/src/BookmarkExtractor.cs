/// <summary>
/// Reads a document's outline entries as bookmark objects and can strip them from the document.
/// GetBookmarks converts each outline through one shared mapper and drops any entry whose
/// conversion throws, while Process deletes the outline collection and quietly returns if that
/// fails.
/// </summary>
internal sealed class BookmarkExtractor : PackageHolderBase
{
    private readonly BookmarkMapper mapper;

    public BookmarkExtractor(DocumentContainer container)
        : base(container)
    {
        mapper = new BookmarkMapper();
    }

    public GalnoRas.Metadata.Formats.Document.PdfBookmark[] GetBookmarks()
    {
        var bookmarks = new System.Collections.Generic.List<GalnoRas.Metadata.Formats.Document.PdfBookmark>();
        foreach (DraneZo.OutlineItemCollection outline in GetPackage().GetDocument().Outlines)
        {
            try
            {
                bookmarks.Add(mapper.ToBookmark(outline));
            }
            catch
            {
            }
        }
        // Returns null, not an empty array, when no outline converted.
        if (bookmarks.Count <= 0)
        {
            return null;
        }
        return bookmarks.ToArray();
    }

    public override void Process()
    {
        try
        {
            GetPackage().GetDocument().Outlines.Delete();
        }
        catch
        {
            return;
        }
    }
}
