/*
 * Gives access to the page tree, resources, catalog, page nodes, metadata by key and the list of
 * content operators.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IPageLayout
{
    IPageTree GetPageTree();

    PageResources GetPageResources();

    IResourceTree GetResourceTree();

    DraneZo.Page GetPage();

    IResourceCatalog GetCatalog();

    IPageNodeCollection GetPageNodes();

    IDocumentMetadata GetMetadata(MetadataKey key);

    List<IContentOperator> GetOperators();
}
