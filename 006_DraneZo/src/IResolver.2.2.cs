/// <summary>
/// Resolves a PropertyKey2 into a gud.
/// </summary>
internal interface IResolver
{
    gud Resolve(PropertyKey2 key);
}
