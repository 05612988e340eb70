/// <summary>
/// Stream buffer that also holds objects, which can be read by index or as the current one, or
/// taken by index with TakeObjectAt. It supplies an index range source and an accessor, sets a
/// dirty flag, combines two objects into a string, and copies a counted range between objects.
/// </summary>
internal interface IObjectStore : IStreamBuffer {
    object GetObjectAt(int index);
    object GetCurrentObject();
    IRangeSource GetIndex();
    IObjectAccessor GetAccessor();
    void SetDirty(bool dirty);
    object TakeObjectAt(int index);
    string Combine(object first, object second);
    void CopyRange(object source, int start, int count, object target);
}
