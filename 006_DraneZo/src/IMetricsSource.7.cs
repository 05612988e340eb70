/// <summary>
/// Read-only source of a char, origin, scale, ratio, width and height.
/// </summary>
internal interface IMetricsSource
{
    char GetChar();
    IStateValue GetOrigin();
    uet GetScale();
    double GetRatio();
    int GetWidth();
    int GetHeight();
}
