/// <summary>
/// Exposes one boolean query telling whether the source is enabled.
/// </summary>
internal interface IFlagSource
{
    bool IsEnabled();
}
