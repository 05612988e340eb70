/*
 * Page renderer contract. It has a name, a ready state and options, and on/off switches for
 * enabled, cached, antialiasing and text hinting. Its Render overloads turn a document page or a
 * content stream into an IPageContext2.
 */
using System.Collections.Generic;

internal interface IPageRenderer3
{
    bool IsReady();
    IContentWriter2 this[string name] { get; }
    string GetName();
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsCached();
    void SetCached(bool cached);
    DraneZo.RenderingOptions GetOptions();
    void SetOptions(DraneZo.RenderingOptions options);
    bool IsAntiAliased();
    void SetAntiAliased(bool antiAliased);
    bool IsTextHinted();
    void SetTextHinted(bool textHinted);
    IPageContext2 Render(IPdfDocument document, IPageContext page, IAttributeStore attributes);
    /// <summary>
    /// This overload also hands back a PageRenderer2 through out, the same type that the later
    /// overloads take as input.
    /// </summary>
    IPageContext2 Render(IPdfDocument document, IPageContext page, IAttributeStore attributes, out PageRenderer2 renderer);
    IPageContext2 Render(IPdfDocument document, IStreamObject contents, IDocumentNodeMap nodes, IAttributeStore attributes, IMatrix matrix);
    IPageContext2 Render(List<IContentWriter2> items, PageRenderer2 renderer);
    /// <summary>
    /// Returns a list of IContentWriter2, the same list type that one Render overload takes
    /// together with a PageRenderer2.
    /// </summary>
    List<IContentWriter2> GetPageItems(IStreamObject contents, DocumentContext context);
    IPageContext2 Render(IPdfDocument document, IStreamObject contents, IDocumentNodeMap nodes, PageRenderer2 renderer);
    IPageContext2 Render(IPdfDocument document, IPageContext page, PageRenderer2 renderer);
}
