/*
 * Gives a PDF page's tree, catalog, contents, page, annotations, actions, objects by key, and
 * child pages.
 */
using DraneZo;
using System.Collections.Generic;

interface IPdfPageSource
{
    IResourceCollection2 GetPageTree();

    PageCatalog GetCatalog();

    IResourceOwner GetContents();

    Page GetPage();

    IMapHolder GetAnnotations();

    IWidgetGroup GetActions();

    IDocumentInfo GetObject(ObjectKey key);

    List<IOperatorInfo> GetChildPages();
}
