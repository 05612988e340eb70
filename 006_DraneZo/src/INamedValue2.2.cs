/// <summary>
/// String name getter and setter, exposed as methods rather than a property.
/// </summary>
internal interface INamedValue2
{
    void SetName(string name);

    string GetName();
}
