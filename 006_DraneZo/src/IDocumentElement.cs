/// <summary>
/// Document node that is also an INode2 and exposes numbers for box, rotation and user unit,
/// name-value maps for attributes, properties and metadata, resources, items, metrics, a stream map
/// and a modified date.
/// </summary>
internal interface IDocumentElement : IDocumentNode3, INode2
{
    INumberValue GetBox();

    IMetricSeries GetMetrics();

    IItemCollection2 GetItems();

    INodeList2 GetResources();

    INameValueMap GetAttributes();

    INameValueMap GetProperties();

    IPdfStreamMap GetStreamMap();

    INameValueMap GetMetadata();

    IDateTimeValue GetModifiedDate();

    INumberValue GetRotation();

    INumberValue GetUserUnit();

    INameValueMap GetFirstElement();

    INameValueMap GetLastElement();

    INamedValue GetNameValue();
}
