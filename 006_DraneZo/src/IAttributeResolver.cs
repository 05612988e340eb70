/// <summary>
/// Resolves an attribute by its string name to a prn value.
/// </summary>
internal interface IAttributeResolver
{
    prn ResolveAttribute(string name);
}
