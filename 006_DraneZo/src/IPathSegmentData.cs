/// <summary>
/// Holds coordinates X1 to X3 and Y1 to Y3 as doubles with getters and setters. Initialize supplies
/// settings together with a unit converter, while Bind supplies settings alone.
/// </summary>
internal interface IPathSegmentData
{
    void Initialize(ISettingsSource settings, IUnitConverter converter);

    void SetX1(double value);

    void SetY1(double value);

    void Bind(ISettingsSource settings);

    double GetX1();

    void SetX2(double value);

    double GetY1();

    void SetY2(double value);

    double GetX2();

    void SetX3(double value);

    double GetY2();

    void SetY3(double value);

    double GetX3();
}
