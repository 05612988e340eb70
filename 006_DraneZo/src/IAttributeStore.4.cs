/// <summary>
/// String-keyed store: HasAttribute tests a name, and SetAttribute stores an object under a name.
/// </summary>
internal interface IAttributeStore
{
    bool HasAttribute(string p0);
    void SetAttribute(string p0, object p1);
}
