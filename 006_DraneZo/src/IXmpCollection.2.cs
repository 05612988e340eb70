/// <summary>
/// XMP property collection that is also a node list, with a settable root, an array of values and a
/// settable name.
/// </summary>
internal interface IXmpCollection : IXmpProperties, IXmlNodeCursor, INodeList, System.Collections.Generic.IEnumerable<IXmpProperties>, System.Collections.IEnumerable
{
    XmpElement GetXmpRoot();
    void SetXmpRoot(XmpElement root);
    DraneZo.XmpValue[] GetValues();
    void SetName(string name);
}
