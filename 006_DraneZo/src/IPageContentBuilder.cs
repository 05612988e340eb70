/// <summary>
/// Page-level node contract extending auf and IPdfNode. It exposes page info, a content stream as
/// an IDoubleCollection, a font dictionary, an outline, a timed resource, resources, an annotations
/// root and a structure value, plus first, last, next, previous and parent items typed as
/// IMutableDictionary and a parent typed as INodeList.
/// </summary>
internal interface IPageContentBuilder : auf, IPdfNode
{
    IVectorMetrics GetPageInfo();

    IDoubleCollection GetContentStream();

    INodeList GetParent4();

    IStyleMap GetFontDictionary();

    IMutableDictionary GetFirstItem();

    IMutableDictionary GetLastItem();

    IAttributeSet GetOutline();

    IMutableDictionary GetNextItem();

    ITimedResource GetTimedResource();

    IVectorMetrics GetResources2();

    IVectorMetrics GetAnnotationsRoot();

    IMutableDictionary GetPreviousItem();

    IMutableDictionary GetParentItem();

    IStringValue GetStructure();
}
