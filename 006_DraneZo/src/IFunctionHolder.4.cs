/// <summary>
/// Function is typed as object, so callers cast it to what they expect.
/// </summary>
internal interface IFunctionHolder
{
    object Function { get; }
}
