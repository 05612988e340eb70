/// <summary>
/// Named bag of object-keyed entries with an owner, read and written one entry at a time or as a
/// whole dictionary.
/// </summary>
internal interface IPropertyBag
{
    string GetName();
    tdd GetOwner();
    void SetEntries(System.Collections.Generic.Dictionary<object, object> entries);
    void SetEntry(object key, object value);
    System.Collections.Generic.Dictionary<object, object> GetEntries();
    object GetEntry(object key);
}
