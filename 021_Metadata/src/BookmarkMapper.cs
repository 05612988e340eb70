/*
 * Builds a PDF bookmark from an outline item collection, copying only its title.
 */
using pdj = DraneZo;
using GalnoRas.Metadata.Formats.Document;

internal sealed class BookmarkMapper {
    public PdfBookmark ToBookmark(pdj::OutlineItemCollection nodes) {
        var bookmark = new PdfBookmark();
        bookmark.SetTitle(nodes.Title);

        return bookmark;
    }
}
