/*
 * Per-page view giving contents, resources, annotations, the page, form, actions, the image
 * operator list and font lookup.
 */
using DraneZo;

internal interface IPdfPageContext
{
    INodeCollection2 GetContents();

    IPageImage GetResources();

    IPageAnnotations GetAnnotations2();

    DraneZo.Page GetPage();

    IResourceCatalog GetForm();

    IElementList GetActions();

    IFontGlyph GetFont(IFontSpec font);

    System.Collections.Generic.List<IOperatorSource> GetImages();
}
