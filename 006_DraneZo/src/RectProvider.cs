/// <summary>
/// Builds a QuadraticRelSegment from the first four floats, passing values 2 and 3 before values 0
/// and 1.
/// </summary>
internal sealed class RectProvider : FloatParameterSource {
    
    protected override PathSeg CreateSegment()
    {
        return new QuadraticRelSegment(this.floatValues[2], this.floatValues[3], this.floatValues[0], this.floatValues[1]);
    }
}
