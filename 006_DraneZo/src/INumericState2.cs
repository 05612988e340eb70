/// <summary>
/// Numeric setting with readable and writable flags, minimum, maximum, step and origin, plus
/// read-only angle and scale. It also offers pkl-based distance, measure and projection, and
/// helpers for sine, cosine, tangent, logarithm, square root and a string-keyed power.
/// </summary>
internal interface INumericState2
{
    bool IsEnabled();
    snr GetMode();
    yas GetKind();
    uint GetFlags();
    void SetFlags(uint p0);
    double GetMinimum();
    void SetMinimum(double p0);
    double GetMaximum();
    void SetMaximum(double p0);
    double GetStep();
    void SetStep(double p0);
    double GetOrigin();
    void SetOrigin(double p0);
    double GetAngle();
    double GetScale();
    double Distance(pkl p0, pkl p1);
    double Measure(pkl p0);
    snr Project(pkl p0);
    double Sine(double p0);
    double Cosine(double p0);
    double Tangent(double p0);
    double Logarithm(double p0);
    double SquareRoot(double p0);
    double Power(string p0, double p1);
}
