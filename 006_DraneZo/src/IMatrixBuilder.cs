/// <summary>
/// Six-coefficient matrix builder with per-coefficient setters and getters; it can take a transform
/// from a ScreenSurface with a scaler and apply itself to a surface.
/// </summary>
internal interface IMatrixBuilder
{
    void SetTransform(ScreenSurface surface, IScaler scaler);
    void SetA(double value);
    void SetB(double value);
    void Apply(ScreenSurface surface);
    double GetA();
    void SetC(double value);
    double GetB();
    void SetD(double value);
    double GetC();
    void SetE(double value);
    double GetD();
    void SetF(double value);
    double GetE();
}
