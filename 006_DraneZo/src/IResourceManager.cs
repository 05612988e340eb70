/*
 * Resource manager that holds name, resources, defaults and extensions dictionaries. Initialize
 * takes a name and a ucg operator list, and setters apply layers, values or vectors to nodes, or
 * set names.
 */
#pragma warning disable
internal interface IResourceManager
{
    IStringSource GetName();
    PdfDictionary GetResources();
    PdfDictionary GetDefaults();
    PdfDictionary GetExtensions();
    void Initialize(IStringSource name, ucg operatorList);
    void SetLayer(INodeList nodes, LayerRef layer);
    void SetValues(INodeList nodes, double[] value);
    void SetNames(string[] value);
    void SetVectors(INodeList nodes, IVector[] value);
}
