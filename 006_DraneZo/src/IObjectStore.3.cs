/// <summary>
/// Wide contract for loading, creating, checking and editing untyped items: items load from marker
/// settings, ids and names, and can be merged, copied, renamed, bound to start and end settings,
/// and handled as indexed containers through get, set, extract, push, pop, fill and reset. Measure,
/// Count, Size, Depth, Length and Slot each return an int about an item.
/// </summary>
internal interface IObjectStore
{
    object Load(IMarkerSettings settings);
    object Evaluate(object value);
    object Decode(object value);
    object Create();
    object Apply(Position2 position, IMarkerSettings start, IMarkerSettings end, Options2 options);
    bool IsValid(object item);
    void Assign(object target, object value);
    object Merge(object first, object second);
    object Copy(object item);
    int Measure(object item);
    object Merge(IMarkerSettings settings, object item);
    object Load(int id, IMarkerSettings settings);
    object Load(int id, IMarkerSettings settings, string name);
    object Load(int id, string name);
    int Count(object item);
    void SetIndex(object item, int index);
    string Name(object item);
    void Rename(object item, string name);
    IMarkerSettings Unwrap(object item);
    void Bind(object item, IMarkerSettings start, IMarkerSettings end);
    int Size(object item);
    int Depth(object item);
    object GetAt(object item, int index);
    void Set(object item, int index, object value);
    object Extract(object item, int index);
    int Length(object item);
    object Pop(object item);
    void Push(object item, object value);
    int Slot(object item);
    void Reset(object item, int index);
    void Fill(object item, int start, int count, object value);
}
