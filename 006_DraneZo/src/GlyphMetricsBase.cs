/// <summary>
/// Abstract base returning ascent and descent values as float arrays.
/// </summary>
internal abstract class GlyphMetricsBase : tbz {
    public abstract float[] GetAscent();
    public abstract float[] GetDescent();
}
