/// <summary>
/// Coefficient contract with setters SetA to SetF and getters GetA to GetE as doubles, plus
/// Initialize taking an ITimelineState and an oos, and Apply taking an ITimelineState.
/// </summary>
internal interface IMatrixTransform
{
    void Initialize(ITimelineState p0, oos p1);

    void SetA(double p0);

    void SetB(double p0);

    void Apply(ITimelineState p0);

    double GetA();

    void SetC(double p0);

    double GetB();

    void SetD(double p0);

    double GetC();

    void SetE(double p0);

    double GetD();

    void SetF(double p0);

    double GetE();
}
