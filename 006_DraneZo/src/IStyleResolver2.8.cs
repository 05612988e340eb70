/// <summary>
/// Resolves the given source into a wel value.
/// </summary>
internal interface IStyleResolver2
{
    wel Resolve(ln source);
}
