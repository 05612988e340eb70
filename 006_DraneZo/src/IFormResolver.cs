/// <summary>
/// Resolves a name within a scope to a FormReference, which Lookup then maps to a FormEntry for a
/// given color space.
/// </summary>
interface IFormResolver
{
    FormReference Resolve(string name, FormScope scope);
    FormEntry Lookup(IColorSpace colorSpace, FormReference reference);
}
