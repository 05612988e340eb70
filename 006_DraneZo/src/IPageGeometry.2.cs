/// <summary>
/// Page geometry with width, position, rotation and scale as doubles, plus a height setter. Bind
/// takes a settings holder and a measurer, and Assign takes a settings holder alone.
/// </summary>
internal interface IPageGeometry
{
    void Bind(ISettingsHolder p0, IMeasurer p1);
    void SetWidth(double p0);
    void SetHeight(double p0);
    void Assign(ISettingsHolder p0);
    double GetWidth();
    void SetX(double p0);
    double GetX();
    void SetY(double p0);
    double GetY();
    void SetRotation(double p0);
    double GetRotation();
    void SetScale(double p0);
    double GetScale();
}
