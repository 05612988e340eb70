/// <summary>
/// Builds an Angle from the first two parsed floats, taken as x and then y.
/// </summary>
internal sealed class ArrayPointConverter : FloatPairArgs {
    protected override PathSeg CreateSegment() {
        float x = floatValues[0];
        float y = floatValues[1];
        Angle pW = new Angle(x, y);
        return pW;
    }
}
