/// <summary>
/// Exposes a read-only Function property typed as object.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
