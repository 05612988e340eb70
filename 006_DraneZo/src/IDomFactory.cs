/// <summary>
/// Creates and imports pvt nodes from an ElementStore, accepts a range resolver, and exposes a root
/// and property holders.
/// </summary>
internal interface IDomFactory
{
    void Accept(IRangeResolver resolver);
    pvt CreateNode(ElementStore store);
    pvt ImportNode(ElementStore store);
    DomNodeBase.feg GetRoot();
    IPropertyHolder GetIterator();
    IPropertyHolder GetProperties(ElementStore store);
}
