/// <summary>
/// Graphics state contract with get/set pairs for color, held as a uint, line width, miter limit,
/// dash offset and flatness, and read-only X, Y, brush, pen and enabled flag.
/// </summary>
internal interface IGraphicsState7
{
    bool IsEnabled();
    aaaz GetBrush();
    FontTransformData GetPen();
    uint GetColor();
    void SetColor(uint value);
    double GetLineWidth();
    void SetLineWidth(double value);
    double GetMiterLimit();
    void SetMiterLimit(double value);
    double GetDashOffset();
    void SetDashOffset(double value);
    double GetFlatness();
    void SetFlatness(double value);
    double GetX();
    double GetY();
    /// <summary>
    /// Measure takes two pattern elements; GetWidthOf and SetWidthOf keep a width for each element,
    /// and GetFont returns one per element.
    /// </summary>
    double Measure(PatternElement first, PatternElement second);
    double GetWidthOf(PatternElement element);
    void SetWidthOf(PatternElement element, double value);
    aaaz GetFont(PatternElement element);
    /// <summary>
    /// Sine, cosine, tangent, square root and absolute value are exposed on the state itself as
    /// double-to-double helpers.
    /// </summary>
    double Sin(double value);
    double Cos(double value);
    double Tan(double value);
    double Sqrt(double value);
    double Abs(double value);
    double Scale(string text, double size);
}
