/// <summary>
/// Layout scale state that is initialised from an lrl and an IMeasurer and updated from an lrl,
/// with double x, y, width, height, depth and spacing; y can be set but has no getter.
/// </summary>
internal interface IScaleState
{
    void Initialize(lrl p0, IMeasurer p1);

    void SetX(double p0);

    void SetY(double p0);

    void Update(lrl p0);

    double GetX();

    void SetWidth(double p0);

    double GetWidth();

    void SetHeight(double p0);

    double GetHeight();

    void SetDepth(double p0);

    double GetDepth();

    void SetSpacing(double p0);

    double GetSpacing();
}
