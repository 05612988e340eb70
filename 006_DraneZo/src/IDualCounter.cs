/// <summary>
/// Adds two separate counts to a text-metrics source.
/// </summary>
internal interface IDualCounter : ITextMetrics2
{
    int GetFirstCount();
    int GetSecondCount();
}
