/*
 * Stroke kind, width and miter limit. Width and miter limit are nullable floats, so null is a
 * valid stored value for each.
 */
#pragma warning disable 1591

internal interface IStrokeOptions
{
    StrokeKind GetKind();

    void SetKind(StrokeKind kind);

    float? GetWidth();

    void SetWidth(float? width);

    float? GetMiterLimit();

    void SetMiterLimit(float? limit);
}
