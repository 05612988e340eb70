/// <summary>
/// Works on tree items as untyped objects, so every read or change goes through this store rather
/// than through the item's own members. Items are created from a kind, metrics and text, linked as
/// parent, child and next item, and carry index, text, flags and bounds. The signatures do not
/// check item types, so handling an object from elsewhere is left to each implementation.
/// </summary>
internal interface IObjectStore
{
    object Create(IBoxMetrics metrics);

    object Clone(object item);

    object GetParent(object item);

    object CreateRoot();

    /// <summary>
    /// Takes an outer and an inner metrics pair, the same pair SetBounds accepts.
    /// </summary>
    object CreateLayout(ILayoutInfo info, IBoxMetrics outer, IBoxMetrics inner, fva options);

    bool IsEmpty(object item);

    void Append(object parent, object child);

    object Combine(object first, object second);

    object GetFirst(object item);

    int GetKind(object item);

    object Combine(IBoxMetrics metrics, object item);

    object Create(int kind, IBoxMetrics metrics);

    object Create(int kind, IBoxMetrics metrics, string text);

    object Create(int kind, string text);

    int GetIndex(object item);

    void SetIndex(object item, int index);

    string GetText(object item);

    void SetText(object item, string text);

    IBoxMetrics GetBounds(object item);

    void SetBounds(object item, IBoxMetrics outer, IBoxMetrics inner);

    int GetWidth(object item);

    int GetHeight(object item);

    object GetChild(object item, int index);

    void SetChild(object item, int index, object child);

    object RemoveChild(object item, int index);

    int GetChildCount(object item);

    object GetNext(object item);

    void SetNext(object item, object next);

    int GetFlags(object item);

    void SetFlags(object item, int flags);

    /// <summary>
    /// Takes a start position, a count and one replacement object.
    /// </summary>
    void Replace(object item, int start, int count, object replacement);
}
