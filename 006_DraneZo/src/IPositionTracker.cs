/// <summary>
/// Declares x and y coordinates, a scale, and a transform driven by timing and a dimension calc.
/// </summary>
internal interface IPositionTracker {
    void Transform(IAnimationTiming timing, IDimensionCalc calc);

    void SetX(double x);

    void SetY(double y);

    double GetX();

    double GetY();

    double GetScale();
}
