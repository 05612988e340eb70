/// <summary>
/// Exposes one boolean query reporting whether the flag is set.
/// </summary>
internal interface IFlagHolder2
{
    bool IsSet();
}
