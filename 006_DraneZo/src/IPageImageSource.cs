/*
 * Page node that exposes index, number, name, owner, items, annotations, children, attributes,
 * toggles and options. It renders pages to a GDI+ Bitmap and answers loaded, cached and has-page
 * checks.
 */
using System.Drawing;
using DraneZo;

internal interface IPageImageSource : IReadableGraphics, IDocumentNode3
{
    INumericValue GetPageIndex();
    INumericValue GetPageRoot();
    IEngine GetEngine();
    INumericValue GetPageNumber();
    INamedText GetPageName();
    IToggleable3 GetPrimaryToggle();
    IDocumentNode3 GetPageOwner();
    IItemList2 GetItems();
    IItemList2 GetAnnotations();
    IToggleable3 GetSecondaryToggle();
    IItemList2 GetChildren();
    IAttributeMap GetAttributes();

    INumericValue GetPageValue();
    INamedText GetRange();
    INumericValue GetFirstChild();
    IOptionSet GetOptions();
    IPdfDictionary GetNextNode();
    IPdfDictionary GetPreviousNode();

    /// <summary>
    /// RenderPage takes the document, a page number and a useCache flag; RenderFromStream takes a
    /// page number and a stream instead.
    /// </summary>
    Bitmap RenderPage(Document document, int pageNumber, bool useCache);

    Bitmap RenderFromStream(int pageNumber, System.IO.Stream stream);

    bool IsLoaded();
    IReadOnlyIndexable GetIndex();
    bool IsCached();
    IDocumentNode3 GetContent();

    Bitmap RenderDefault();

    bool HasPage(string name);
}
