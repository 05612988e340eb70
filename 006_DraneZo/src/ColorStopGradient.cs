/// <summary>
/// Turns an ordered list of color stops into a chain of curve segments, one per neighbouring pair,
/// each blending one stop's color into the next across the gap between their widths. Stops at
/// widths 0, 0.4 and 1 give segments that start at 0 and 0.4, spanning 0.4 and 0.6. The name comes
/// from that chain.
/// </summary>
internal sealed class ColorStopGradient : INamed {

    private IColorSetting[] stops;
    private INamed chain;

    public ColorStopGradient(IColorSetting[] a)
    {
        stops = a;
        chain = new PartChain(BuildSegments());
    }

    private INamed[] BuildSegments()
    {
        int num;
        float num2;
        int num3 = stops.Length - 1;
        INamed[] segments = new INamed[num3];
        num2 = stops[0].GetWidth();
        var color1 = stops[0].GetColor();
        for (num = 0; num < num3; num++) {
            float num4 = stops[num + 1].GetWidth();
            var color2 = stops[num + 1].GetColor();
            segments[num] = new CurveSegment(new ColorPairStyle(color1, color2), new System.Drawing.PointF(num2, 0f), new System.Drawing.PointF(num4 - num2, 0f), new System.Drawing.PointF(0f, 1f));
            num2 = num4;
            color1 = color2;
        }
        return segments;
    }

    public string GetName() => chain.GetName();
}
