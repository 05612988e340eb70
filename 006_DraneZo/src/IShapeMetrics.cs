/*
 * Metrics and unit conversion for a shape: position, size, ascent and descent, per-key advance and
 * kerning, and mapping to and from device units.
 */
#pragma warning disable 1591

internal interface IShapeMetrics
{
    bool IsValid();

    NodeValue2 GetUnit();

    ITransformer GetTransformer();

    uint GetFlags();

    void SetFlags(uint flags);

    double GetX();

    void SetX(double value);

    double GetY();

    void SetY(double value);

    double GetWidth();

    void SetWidth(double value);

    double GetHeight();

    void SetHeight(double value);

    double GetAscent();

    double GetDescent();

    /// <summary>
    /// Kerning depends on an ordered pair of keys, so swapping first and second is a different
    /// query.
    /// </summary>
    double GetKerning(LookupKey first, LookupKey second);

    double GetAdvance(LookupKey key);

    NodeValue2 GetGlyphValue(LookupKey key);

    /// <summary>
    /// Each ToDevice method has a matching FromDevice method on the same axis.
    /// </summary>
    double ToDeviceX(double value);

    double ToDeviceY(double value);

    double FromDeviceX(double value);

    double FromDeviceY(double value);

    double Scale(double value);

    double MeasureText(string text, double fontSize);
}
