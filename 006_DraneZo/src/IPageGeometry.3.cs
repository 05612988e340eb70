/// <summary>
/// Applies layout from an animation state and a measurement policy, sets the left and top margins,
/// and reports width, height and depth.
/// </summary>
internal interface IPageGeometry
{
    void ApplyLayout(IAnimationState state, IMeasurementPolicy policy);

    void SetMarginLeft(double value);

    void SetMarginTop(double value);

    double GetWidth();

    double GetHeight();

    double GetDepth();
}
