/// <summary>
/// Enumerable collection of lcg items that is itself an lcg, an XML node handler and a resource
/// list. It has a read-write wjy schema, an array of XmpValue entries and a setter for the XMP
/// namespace URI.
/// </summary>
internal interface IXmpCollection : lcg, IXmlNodeHandler, IResourceList, System.Collections.Generic.IEnumerable<lcg>, System.Collections.IEnumerable {
    wjy GetSchema();
    void SetSchema(wjy schema);
    DraneZo.XmpValue[] GetXmpValues();
    void SetXmpNamespace(string namespaceUri);
}
