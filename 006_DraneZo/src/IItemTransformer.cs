/// <summary>
/// Turns an fde into an itt through a single Transform call.
/// </summary>
interface IItemTransformer
{
    itt Transform(fde p0);
}
