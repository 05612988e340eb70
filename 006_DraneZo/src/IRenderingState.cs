/// <summary>
/// Graphics state contract: an enabled flag, brush, transform and uint flags; settable opacity,
/// line width, miter limit and dash offset; getter-only flatness and smoothness; plus helpers that
/// measure paint modes, scale coordinates, convert between degrees and radians, normalize values
/// and read named parameters with a default.
/// </summary>
internal interface IRenderingState
{
    bool IsEnabled();

    GlyphStyle GetBrush();

    IRenderHint GetTransform();

    uint GetFlags();

    void SetFlags(uint flags);

    double GetOpacity();

    void SetOpacity(double opacity);

    double GetLineWidth();

    void SetLineWidth(double width);

    double GetMiterLimit();

    void SetMiterLimit(double limit);

    double GetDashOffset();

    void SetDashOffset(double offset);

    double GetFlatness();

    double GetSmoothness();

    double MeasureDistance(IPaintMode from, IPaintMode to);

    double MeasureLength(IPaintMode mode);

    GlyphStyle GetStyle(IPaintMode mode);

    double ScaleX(double value);

    double ScaleY(double value);

    double ToDegrees(double value);

    double ToRadians(double value);

    double Normalize(double value);

    double GetParameter(string name, double defaultValue);
}
