/// <summary>
/// Declares an enumerable collection of XMP nodes with a settable parent schema, an array of
/// values, and a settable name.
/// </summary>
internal interface IXmpValueCollection : IXmpNode, IXmlNodeHolder, IItemList, System.Collections.Generic.IEnumerable<IXmpNode>, System.Collections.IEnumerable {
    XmpSchema GetParent();

    void SetParent(XmpSchema parent);

    DraneZo.XmpValue[] GetValues();

    void SetName(string name);
}
