/// <summary>
/// Gets and sets a brush, plus a nullable stroke width and miter limit.
/// </summary>
internal interface IStrokeSettings
{
    IBrush GetBrush();

    void SetBrush(IBrush p0);

    float? GetStrokeWidth();

    void SetStrokeWidth(float? p0);

    float? GetMiterLimit();

    void SetMiterLimit(float? p0);
}
