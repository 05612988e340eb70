/// <summary>
/// Resolves an owe into an hth.
/// </summary>
internal interface IStyleResolver
{
    hth Resolve(owe p0);
}
