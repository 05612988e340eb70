/// <summary>
/// Gets and sets a stroke pen plus a nullable width and miter limit, so null is a valid value for
/// each of the two.
/// </summary>
interface IStrokeInfo
{
    StrokePen GetPen();
    void SetPen(StrokePen pen);
    float? GetWidth();
    void SetWidth(float? width);
    float? GetMiterLimit();
    void SetMiterLimit(float? miterLimit);
}
