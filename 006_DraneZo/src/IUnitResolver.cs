/// <summary>
/// Resolves a PartUri into a ResolvedUnit.
/// </summary>
internal interface IUnitResolver
{
    ResolvedUnit Resolve(PartUri uri);
}
