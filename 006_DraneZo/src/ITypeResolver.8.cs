/// <summary>
/// Tries to resolve a type for an element, with the type passed by ref so the caller's value can be
/// read and replaced.
/// </summary>
internal interface ITypeResolver
{
    bool TryResolveType(wik element, ref System.Type type);
}
