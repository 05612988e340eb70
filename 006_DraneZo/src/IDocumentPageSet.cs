/*
 * Read-only view of a page set inside a document tree, also usable as an IChildProvider2 and
 * IDocumentObject. It exposes numeric position and count values, header, footer and margin
 * objects, links to parent, root and other pages, and begin and end collections. Rendering members
 * turn a page into a System.Drawing.Bitmap.
 */
using System.Drawing;
using System.IO;

internal interface IDocumentPageSet : IChildProvider2, IDocumentObject
{
    INumericValue GetIndex();

    INumericValue GetDepth();

    IMathKernel GetPageInfo();

    INumericValue GetPageCount();

    ITextBlock GetHeader();

    IFlagHolder GetMargins();

    IDocumentObject GetParent();

    IItemList3 GetFirstPage();

    IItemList3 GetLastPage();

    IFlagHolder GetMarginsFor();

    IItemList3 GetNextPage();

    IBranchNode GetRotation();

    INumericValue GetCurrent();

    ITextBlock GetFooter();

    INumericValue GetTotal();

    IDocumentNode GetState();

    INamedObjectCollection GetBegin();

    INamedObjectCollection GetEnd();

    /// <summary>
    /// Bitmap is IDisposable, so whoever keeps an image returned here should dispose it;
    /// RenderPageTo also returns one while taking a Stream.
    /// </summary>
    Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool highQuality);

    Bitmap RenderPageTo(int pageNumber, Stream stream);

    bool IsRendered();

    IDocPart GetCache();

    bool IsEmpty();

    IDocumentObject GetRoot();

    Bitmap RenderCurrent();

    bool Contains(string key);
}
