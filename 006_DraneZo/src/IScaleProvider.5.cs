/// <summary>
/// Returns a double scale for a given INumberLookup.
/// </summary>
internal interface IScaleProvider
{
    double GetScale(INumberLookup arg0);
}
