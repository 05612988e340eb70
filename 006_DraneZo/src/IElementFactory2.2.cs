internal interface IElementFactory2
{
    /// <summary>
    /// Overloads that return ElementResult take a name; those returning ElementList leave it out.
    /// </summary>
    ElementResult Load(ElementSource source, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(SourceUri uri, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(SourceUri uri, ElementNamespace ns, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(string path, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(string path, ElementNamespace ns, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(string path, string baseUri, ElementOptions options, IElementCallback callback, string name);
    ElementResult Load(string path, string baseUri, ElementNamespace ns, ElementOptions options, IElementCallback callback, string name);
    /// <summary>
    /// Sources can be an ElementSource, a SourceUri or a path, with an optional base URI and
    /// namespace.
    /// </summary>
    ElementList<ElementSource> Load(ElementSource source, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(SourceUri uri, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(SourceUri uri, ElementNamespace ns, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(string path, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(string path, ElementNamespace ns, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(string path, string baseUri, ElementOptions options, IElementCallback callback);
    ElementList<ElementSource> Load(string path, string baseUri, ElementNamespace ns, ElementOptions options, IElementCallback callback);
}
