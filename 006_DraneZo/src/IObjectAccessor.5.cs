/// <summary>
/// Untyped accessor in which every value is passed as object. It creates, wraps, unwraps, copies
/// and merges values. It reads and writes a value's index, text and count; reads its channels,
/// flags, kind and tag; and gets, sets, reads and fills items by position. Lookup resolves from
/// IColorChannels, an index, a name, or combinations of these. Transform maps between a source and
/// a target channel set through an IPixelMap with koh options. Attach and Detach handle a value's
/// owner.
/// </summary>
internal interface IObjectAccessor
{
    object Lookup(IColorChannels channels);
    object Wrap(object value);
    object Unwrap(object value);
    object Create();
    object Transform(IPixelMap map, IColorChannels source, IColorChannels target, koh options);
    bool IsNull(object value);
    void Assign(object target, object value);
    object Merge(object first, object second);
    object Copy(object value);
    int GetLength(object value);
    object Merge(IColorChannels channels, object value);
    object Lookup(int index, IColorChannels channels);
    object Lookup(int index, IColorChannels channels, string name);
    object Lookup(int index, string name);
    int GetIndex(object value);
    void SetIndex(object value, int index);
    string GetText(object value);
    void SetText(object value, string text);
    IColorChannels GetChannels(object value);
    void Replace(object value, IColorChannels oldChannels, IColorChannels newChannels);
    int GetFlags(object value);
    int GetKind(object value);
    object GetItem(object value, int index);
    void SetItem(object value, int index, object item);
    object ReadItem(object value, int index);
    int GetTag(object value);
    object Detach(object value);
    void Attach(object value, object owner);
    int GetCount(object value);
    void SetCount(object value, int count);
    void Fill(object value, int start, int count, object item);
}
