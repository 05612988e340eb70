/// <summary>
/// Builds a PointPair path point from the first two entries of Values.
/// </summary>
internal sealed class CoordinatePair3 : CoordinateValueBase
{
    protected override PathPoint CreatePoint()
    {
        CoordinatePair3 self = this;
        return new PointPair(self.Values[0], self.Values[1]);
    }
}
