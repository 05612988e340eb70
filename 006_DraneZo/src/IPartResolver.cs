/// <summary>
/// Resolves a PartUri to a ResolvedPart in a single call.
/// </summary>
internal interface IPartResolver
{
    ResolvedPart Resolve(PartUri uri);
}
