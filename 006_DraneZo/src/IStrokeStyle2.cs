/// <summary>
/// Stroke settings with a pbr dash, and with width and miter limit as nullable floats, so either
/// may hold no value.
/// </summary>
internal interface IStrokeStyle2
{
    pbr GetDash();
    void SetDash(pbr dash);
    System.Nullable<float> GetWidth();
    void SetWidth(System.Nullable<float> width);
    System.Nullable<float> GetMiterLimit();
    void SetMiterLimit(System.Nullable<float> limit);
}
