/*
 * String-keyed object store whose indexer is named Value for other .NET languages. It has catalog
 * and page-labels get/set pairs and read-only name tree, form and trailer getters.
 */
using System.Collections.Concurrent;

internal interface IResourceMap
{
    [System.Runtime.CompilerServices.IndexerName("Value")]
    object this[string key] { get; set; }

    CatalogObject GetCatalog();
    void SetCatalog(CatalogObject catalog);

    PageTree GetNameTree();

    AcroFormObject GetAcroForm();

    PageLabelsObject GetPageLabels();
    void SetPageLabels(PageLabelsObject pageLabels);

    TrailerObject GetTrailer();
}
