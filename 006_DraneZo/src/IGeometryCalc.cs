/// <summary>
/// Numeric geometry contract covering validity, a Segment and a MatrixData extent, and a uint flag
/// word. X, Y, width and height each have a double getter and setter. Components are read, written
/// and mapped to segments through abej keys. Helpers scale, unscale, negate, take absolute values
/// and square roots, compute distances, and parse text with a fallback default.
/// </summary>
internal interface IGeometryCalc {
    bool IsValid();
    Segment GetSegment();
    MatrixData GetExtent();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetX();
    void SetX(double value);
    double GetY();
    void SetY(double value);
    double GetWidthValue();
    void SetWidthValue(double value);
    double GetHeightValue();
    void SetHeightValue(double value);
    double GetMinimum();
    double GetMaximum();
    double ComputeDistance(abej first, abej second);
    double GetComponent(abej component);
    void SetComponent(abej component, double value);
    Segment GetSegmentFor(abej component);
    double ScaleValue(double value);
    double UnscaleValue(double value);
    double NegateValue(double value);
    double AbsValue(double value);
    double SqrtValue(double value);
    double ParseValue(string text, double defaultValue);
}
