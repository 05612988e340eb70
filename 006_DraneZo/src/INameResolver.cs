/// <summary>
/// Resolves a name string to another string through one method.
/// </summary>
internal interface INameResolver
{
    string Resolve(string name);
}
