/// <summary>
/// Reports a single boolean through a parameterless HasFlag method.
/// </summary>
internal interface IFlagProvider
{
    bool HasFlag();
}
