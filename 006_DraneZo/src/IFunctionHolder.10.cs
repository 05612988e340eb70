/// <summary>
/// Exposes one read-only, untyped Function value as object.
/// </summary>
interface IFunctionHolder {
    object Function { get; }
}
