/// <summary>
/// A color held as hue, whiteness and blackness weights plus alpha. It can be built directly or
/// from RGB channels and a hue. Conversion to RGB starts from a fully saturated, mid-lightness HSL
/// color of the same hue.
/// </summary>
internal sealed class HwbColor : WeightedVector {
    public HwbColor(float hue, float whiteNess, float blackNess, float alpha) : base(alpha) {
        SetWeights(new float[]{hue, whiteNess, blackNess});
    }
    public HwbColor(float[] rgb, float hue, float alpha) : base(alpha) {
        // Whiteness is the smallest channel and blackness is one minus the largest. For (0.2, 0.5,
        // 0.8) both come to 0.2.
        float whiteNess = System.Linq.Enumerable.Min((System.Collections.Generic.IEnumerable<float>)rgb);
        float blackNess = 1f - System.Linq.Enumerable.Max((System.Collections.Generic.IEnumerable<float>)rgb);
        SetWeights(new float[]{hue, whiteNess, blackNess});
    }
    public override RgbaColor2 GetColorSpace() {
        float hue = GetWeights()[0];
        float whiteNess = GetWeights()[1];
        float blackNess = GetWeights()[2];
        RgbaColor2 color = new HslColor(hue, 1f, 0.5f, GetThreshold()).GetColorSpace();
        float[] array = new float[3] {
            color.GetRed(),
            color.GetGreen(),
            color.GetBlue()
        };
        float total = whiteNess + blackNess;
        // When whiteness and blackness sum past 1 they are scaled to sum to 1, which leaves a
        // gray. For example, 0.6 and 0.8 become about 0.43 and 0.57.
        if (total > 1f) {
            whiteNess /= total;
            blackNess /= total;
        }
        for (int i = 0; i < 3; i++) {
            // Each pure-hue channel is scaled into the span left after whiteness and blackness,
            // then lifted by whiteness.
            array[i] *= 1f - whiteNess - blackNess;
            array[i] += whiteNess;
        }
        return new RgbaColor2(array[0], array[1], array[2], GetThreshold());
    }
    protected override string GetPrefix() {
        return "hwb";
    }
    protected override bool IsScaled(int propertyId) {
        // Every weight except index 0, the hue, reports as scaled.
        return propertyId != 0;
    }
    protected override ColorSpace2 ReadMode() {
        return ColorSpace2.Hwb;
    }
}
