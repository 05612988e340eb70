/// <summary>
/// Exposes a read-only Function property typed only as object.
/// </summary>
internal interface IFunctionProvider
{
    object Function { get; }
}
