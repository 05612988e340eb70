/// <summary>
/// Exposes one read-only function value, typed only as object.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
