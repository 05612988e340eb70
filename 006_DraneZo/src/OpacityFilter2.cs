internal sealed class OpacityFilter2 : ColorFilterBase {
    public override ColorValue6 Filter(ColorValue6 c) {
        int reda = c.gpej();
        // Only the second channel changes. It becomes 255 times the factor, rounded, so a factor of
        // 0.5 gives 128.
        int g = (int)System.Math.Round(255d * this.ftzl().fhmc());
        ColorValue6 d = new ColorValue6(reda, g, c.gpel(), c.gpem());
        return d;
    }
    protected override ColorFilterBase CreateEmpty() {
        return new OpacityFilter2();
    }
}
