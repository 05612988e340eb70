/// <summary>
/// Contract exposing a count, a double value and a comparison against an iuh.
/// </summary>
internal interface IMetric
{
    int GetCount();
    double GetValue();
    int Compare(iuh other);
}
