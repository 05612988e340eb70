/// <summary>
/// Box with settable top and left, a bottom getter, and Apply taking animation state and a scale
/// calculator.
/// </summary>
interface IPositionedBox
{
    void Apply(IAnimationState p0, IScaleCalculator2 p1);
    void Top(double p0);
    void Left(double p0);
    double Top();
    double Left();
    double Bottom();
}
