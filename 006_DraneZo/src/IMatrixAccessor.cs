/// <summary>
/// Timing values kept as doubles: start and end set only, ruler, scale, delay and duration read and
/// set, and progress read only. Initialize takes a timing and a calculator; SetTiming replaces the
/// timing alone.
/// </summary>
internal interface IMatrixAccessor
{
    void Initialize(IAnimationTiming timing, IDimensionCalc calculator);

    void SetStart(double value);

    void SetEnd(double value);

    void SetTiming(IAnimationTiming timing);

    double GetRuler();

    void SetRuler(double value);

    double GetScale();

    void SetScale(double value);

    double GetDelay();

    void SetDelay(double value);

    double GetDuration();

    void SetDuration(double value);

    double GetProgress();
}
