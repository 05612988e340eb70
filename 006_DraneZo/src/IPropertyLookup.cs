/// <summary>
/// Checks for properties and reads one of them by name as a string.
/// </summary>
interface IPropertyLookup
{
    bool HasProperty();

    string GetProperty(string name);
}
