/// <summary>
/// Exposes one read-only Function value typed as object.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
