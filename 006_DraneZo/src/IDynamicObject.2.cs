/// <summary>
/// Handler for untyped object values. It creates values from a counter set, from a kind, or from a
/// kind with a name, and it also wraps, unwraps, converts, combines and clones them. Most members
/// take the value being handled as an object argument instead of acting on the implementer. Through
/// that argument they cover index, name, range, count, capacity, element access, kind, owner, flags
/// and ranged copying. Invoke takes a layer collection, two counter sets and options.
/// </summary>
internal interface IDynamicObject
{
    object Create(ICounterSet counters);

    object Unwrap(object value);

    object Convert(object value);

    object Clone();

    object Invoke(ILayerCollection layers, ICounterSet first, ICounterSet second, bys options);

    bool HasMember(object value);

    void SetValue(object target, object value);

    object Combine(object first, object second);

    object Wrap(object value);

    int GetLength(object value);

    object Combine(ICounterSet counters, object value);

    object Create(int kind, ICounterSet counters);

    object Create(int kind, ICounterSet counters, string name);

    object Create(int kind, string name);

    int GetIndex(object value);

    void SetIndex(object value, int index);

    string GetName(object value);

    void SetName(object value, string name);

    ICounterSet GetRange(object value);

    void SetRange(object value, ICounterSet start, ICounterSet end);

    int GetCount(object value);

    int GetCapacity(object value);

    object GetAt(object value, int index);

    void SetAt(object value, int index, object item);

    object Fetch(object value, int index);

    int GetKind(object value);

    object GetOwner(object value);

    void Attach(object value, object owner);

    int GetFlags(object value);

    void SetFlags(object value, int flags);

    void Copy(object source, int index, int count, object target);
}
