/*
 * String-keyed object indexer, which IndexerName names Item in metadata, alongside getters and
 * setters for style, transform and other context parts.
 */
using System.Runtime.CompilerServices;

internal interface IDocumentContext
{
    [IndexerName("Item")]
    object this[string p0]
    {
        get;
        set;
    }

    bdu GetStyle();

    void SetStyle(bdu p0);

    aaif GetSettings();

    vdb GetBrush();

    DocumentOptimizer GetTransform();

    void SetTransform(DocumentOptimizer p0);

    ObjectCacheManager GetClip();
}
