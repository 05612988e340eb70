/// <summary>
/// Resolves an ssy source into a teh result.
/// </summary>
internal interface IResolver4
{
    teh Resolve(ssy source);
}
