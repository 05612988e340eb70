/// <summary>
/// Resource dictionary view that is itself an IDataDictionary and an enumerable of
/// string/IPdfElement pairs. It splits into font, ExtGState, XObject, shading, pattern and
/// colour-space sub-dictionaries plus a ProcSets list, following the categories of a PDF resource
/// dictionary.
/// </summary>
internal interface IResourceMap : IDataDictionary, IPdfElement, IDrawableNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, global::IPdfElement>>, System.Collections.IEnumerable
{
    global::IDataDictionary Fonts();

    global::IDataDictionary ExtGStates();

    global::IDataDictionary XObjects();

    global::IDataDictionary Shadings();

    global::IDataDictionary Patterns();

    global::IDataDictionary ColorSpaces();

    global::IValueList ProcSets();

    global::bip<string, global::cmn> Entries();

    /// <summary>
    /// Lookups take one of three key types, xpv, IPageSource3 or tld, and each returns an
    /// ITextNode. The first two also have Try forms that return a Boolean and give the node through
    /// an out parameter.
    /// </summary>
    global::ITextNode GetByKey(
        global::xpv p0);

    global::ITextNode GetByName(
        global::IPageSource3 p0);

    global::ITextNode GetByReference(
        global::tld p0);

    global::System.Boolean TryGetValue(
        global::xpv p0,
        out global::ITextNode p1);

    global::System.Boolean TryGetByName(
        global::IPageSource3 p0,
        out global::ITextNode p1);
}
