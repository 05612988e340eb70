/// <summary>
/// A typed ICursor that reads items by index or at the current point, describes a pair of items,
/// replaces values over a range and toggles editability.
/// </summary>
internal interface IValueCollection<T> : ICursor
{
    T GetItem(int index);
    T ReadCurrent();
    IPageAccessor GetOptions();
    INodeTree GetBounds();
    void SetEditable(bool value);
    T GetItem2(int index);
    string Describe(T first, T second);
    void Replace(T oldValue, int start, int length, T newValue);
}
