/// <summary>
/// Exposes one read-only Function property typed as object, so callers must cast it.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
