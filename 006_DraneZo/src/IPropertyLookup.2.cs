/// <summary>
/// Finds a ule property by its string name.
/// </summary>
internal interface IPropertyLookup
{
    ule GetProperty(string name);
}
