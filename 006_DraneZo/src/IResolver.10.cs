/// <summary>
/// Resolves an mfb key to a www value through one Resolve method.
/// </summary>
internal interface IResolver
{
    www Resolve(mfb key);
}
