/// <summary>
/// Mutable holder for values collected while parsing: image-level settings, a primary and a
/// secondary curve each with its points, and a curve list. Setters store values as given, without
/// checks. Object references, including the list, are shared with the caller rather than copied.
/// </summary>
internal sealed class ParseState2 {
    private byte colorDepth;
    private ColorSpaceData colorSpace;
    private int bufferLength;
    private ResourceBase2 primaryCurve;
    private StyleState2 primaryPoints;
    private ResourceBase2 secondaryCurve;
    private System.Collections.Generic.List<ResourceBase2> curveList;
    private StyleState2 secondaryPoints;
    internal byte GetColorDepth() {
        return colorDepth;
    }
    internal void SetColorDepth(byte a) {
        colorDepth = a;
    }
    internal ColorSpaceData GetColorSpace() {
        return colorSpace;
    }
    internal void SetColorSpace(ColorSpaceData a) {
        colorSpace = a;
    }
    internal int GetBufferLength() {
        return bufferLength;
    }
    internal void SetBufferLength(int a) {
        bufferLength = a;
    }
    internal ResourceBase2 GetPrimaryCurve() {
        return primaryCurve;
    }
    internal void SetPrimaryCurve(ResourceBase2 a) {
        primaryCurve = a;
    }
    internal StyleState2 GetPrimaryPoints() {
        return primaryPoints;
    }
    internal void SetPrimaryPoints(StyleState2 a) {
        primaryPoints = a;
    }
    internal ResourceBase2 GetSecondaryCurve() {
        return secondaryCurve;
    }
    internal void SetSecondaryCurve(ResourceBase2 a) {
        secondaryCurve = a;
    }
    internal System.Collections.Generic.List<ResourceBase2> GetCurveList() {
        return curveList;
    }
    internal void SetCurveList(System.Collections.Generic.List<ResourceBase2> a) {
        curveList = a;
    }
    internal StyleState2 GetSecondaryPoints() {
        return secondaryPoints;
    }
    internal void SetSecondaryPoints(StyleState2 a) {
        secondaryPoints = a;
    }
    /// <summary>
    /// Clears only the primary and secondary curves and points. Color depth, color space, buffer
    /// length and the curve list survive, so a caller reusing the object must reset those itself.
    /// </summary>
    internal void Reset() {
        primaryCurve = null;
        primaryPoints = null;
        secondaryCurve = null;
        secondaryPoints = null;
    }
}
