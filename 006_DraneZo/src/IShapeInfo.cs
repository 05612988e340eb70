/// <summary>
/// Reports a shape's bounds and its metrics through two getters.
/// </summary>
internal interface IShapeInfo
{
    ukb GetBounds();
    afx GetMetrics();
}
