/// <summary>
/// Holds a minimum and a maximum, either given directly as numbers or parsed from two strings that
/// ShapeGeometry3 resolves against the supplied names and guides.
/// </summary>
internal sealed class BoundPair {
    public readonly long Minimum;
    public readonly long Maximum;
    public BoundPair(string minimum, string maximum, System.Collections.IDictionary names, System.Collections.ArrayList guides) {
        Minimum = ShapeGeometry3.ParseReference(minimum, names, guides);
        Maximum = ShapeGeometry3.ParseReference(maximum, names, guides);
    }
    public BoundPair(long minimum, long maximum) {
        Minimum = minimum;
        Maximum = maximum;
    }
}
