/// <summary>
/// Holds an anchor and nullable threshold and tolerance values, each with a getter and a setter.
/// </summary>
interface IThresholdSettings
{
    hsl Anchor();
    void SetAnchor(hsl anchor);
    float? Threshold();
    void SetThreshold(float? threshold);
    float? Tolerance();
    void SetTolerance(float? tolerance);
}
