/// <summary>
/// Exposes one read-only Function value typed only as object, so callers must cast it.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
