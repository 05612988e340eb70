/// <summary>
/// Gives untyped access to items passed as object. An item's owner, parent, text, length, range,
/// depth and indexed items can be read, and each of these can also be set. Other members read slots
/// and indexes, compare, combine, clone, hash and validate items, and produce versions from
/// IStyleValues. Replace swaps a counted run of an item starting at a position. Items and most
/// results are typed only as object, so callers must cast to the concrete types involved.
/// </summary>
internal interface IObjectAccessor
{
    object GetVersion(IStyleValues values);
    object Resolve(object item);
    object GetOwner(object item);
    object GetDefault();
    object Compare(ITextRange range, IStyleValues first, IStyleValues second, zjl options);
    bool IsValid(object item);
    void SetOwner(object item, object owner);
    object Combine(object first, object second);
    object Clone(object item);
    int GetHash(object item);
    object Combine(IStyleValues values, object item);
    object GetVersionAt(int index, IStyleValues values);
    object GetVersionAt(int index, IStyleValues values, string name);
    object GetNamedAt(int index, string name);
    int GetLength(object item);
    void SetLength(object item, int length);
    string GetText(object item);
    void SetText(object item, string text);
    IStyleValues GetVer(object item);
    void SetRange(object item, IStyleValues start, IStyleValues end);
    int GetStart(object item);
    int GetEnd(object item);
    object GetItem(object item, int index);
    void SetItem(object item, int index, object value);
    object GetSlot(object item, int index);
    int GetIndex(object item);
    object GetParent(object item);
    void SetParent(object item, object parent);
    int GetDepth(object item);
    void SetDepth(object item, int depth);
    void Replace(object item, int start, int count, object replacement);
}
