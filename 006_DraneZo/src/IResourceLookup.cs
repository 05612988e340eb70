/// <summary>
/// Minimal string-keyed store with a membership test and a setter taking any object.
/// </summary>
internal interface IResourceLookup
{
    bool ContainsKey(string p0);

    void SetItem(string p0, object p1);
}
