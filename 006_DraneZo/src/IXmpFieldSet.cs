/// <summary>
/// An XMP property collection read by name through a read-only indexer, which lists its fields as
/// an array and removes entries by name.
/// </summary>
internal interface IXmpFieldSet : IXmpProperties, IXmlNodeCursor, INodeList, System.Collections.Generic.IEnumerable<IXmpProperties>, System.Collections.IEnumerable {
    IXmpProperties this[string name] {
        get;
    }
    DraneZo.XmpField[] GetFields();
    void Remove(string name);
}
