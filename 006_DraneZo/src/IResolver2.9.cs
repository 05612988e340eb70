/// <summary>
/// Looks up a single ymi result or an szs result for an hik key.
/// </summary>
internal interface IResolver2
{
    ymi Resolve(hik key);
    szs ResolveAll(hik key);
}
