/// <summary>
/// A 2-bit palette whose four default colours are white, black, red and green, replaceable as a
/// whole through Colors. Equality needs the same runtime type, colour arrays equal entry by entry
/// or both null, and the same bit depth.
/// </summary>
internal sealed class QuadCodec : Palette2 {
    private ColorValue8[] colors;
    private readonly int bitDepth = 2;
    public QuadCodec() {
        InitColors();
    }
    private void InitColors() {
        colors = new ColorValue8[]{new ColorValue8(255, 255, 255), new ColorValue8(0, 0, 0), new ColorValue8(255, 0, 0), new ColorValue8(0, 255, 0)};
    }
    public override ColorValue8[] Colors() {
        return colors;
    }
    public override void Colors(ColorValue8[] value) {
        colors = value;
    }
    public override int BitDepth() {
        return bitDepth;
    }
    public override object Clone() {
        // The copy starts from a new default instance and is then passed to the inherited
        // CopyItemsTo.
        ItemSequence4 copy = new QuadCodec();
        CopyItemsTo(copy);
        return copy;
    }
    public override bool Equals(object obj) {
        if ((object)this == obj) {
            return true;
        }
        if (obj == null || GetType() != obj.GetType()) {
            return false;
        }
        QuadCodec other = (QuadCodec)obj;
        // Colour arrays are compared element by element, so instances holding the same colours
        // in the same order are equal.
        if (!(colors == other.colors || (colors != null && other.colors != null && System.Linq.Enumerable.SequenceEqual(colors, other.colors))) || bitDepth != other.bitDepth) {
            return false;
        }
        return true;
    }
}
