/// <summary>
/// Collects up to seven points between Begin and Finish and turns them into two curve segments
/// through PathBuilder.AddCurveTo. Begin allocates the point arrays and resets the count, so it
/// must come before AddPoint and Finish. IsBuilding reports whether a curve is in progress.
/// </summary>
internal sealed class CurveBuilder
{
    private bool building;
    private AffineTransform[] segments;
    private CharStringContext context;
    /// <summary>
    /// Counts every AddPoint call, including ignored calls after the seventh.
    /// </summary>
    private int pointCount;
    private double[] firstCurveY;
    private double[] firstCurveX;
    private double[] secondCurveY;
    private double[] secondCurveX;
    private double originX;
    private double originY;
    public CurveBuilder(CharStringContext context)
    {
        building = false;
        this.context = context;
    }
    public bool IsBuilding()
    {
        return building;
    }
    public AffineTransform[] GetSegments()
    {
        return segments;
    }
    public void Begin()
    {
        building = true;
        pointCount = 0;
        segments = new AffineTransform[2];
        firstCurveY = new double[3];
        firstCurveX = new double[3];
        secondCurveY = new double[3];
        secondCurveX = new double[3];
    }
    public void Finish()
    {
        // Slots that were never filled stay zero, since Begin creates fresh arrays.
        segments[0] = PathBuilder.AddCurveTo(context, firstCurveX[0], firstCurveY[0], firstCurveX[1], firstCurveY[1], firstCurveX[2], firstCurveY[2]);
        segments[1] = PathBuilder.AddCurveTo(context, secondCurveX[0], secondCurveY[0], secondCurveX[1], secondCurveY[1], secondCurveX[2], secondCurveY[2]);
        building = false;
    }
    public void AddPoint(double x, double y)
    {
        switch (pointCount)
        {
            default:
                break;
            // The first point only sets the origin and is not stored.
            case 0:
                originX = x;
                originY = y;
                break;
            // Only the second point is offset by the origin: origin (10, 20) and point (5, 5) give
            // (15, 25).
            case 1:
                firstCurveX[pointCount - 1] = x + originX;
                firstCurveY[pointCount - 1] = y + originY;
                break;
            // The third and fourth points are stored as given, in slots 1 and 2.
            case 2:
            case 3:
                firstCurveX[pointCount - 1] = x;
                firstCurveY[pointCount - 1] = y;
                break;
            // The fifth to seventh points fill the second curve, in slots 0 to 2.
            case 4:
            case 5:
            case 6:
                secondCurveX[pointCount - 4] = x;
                secondCurveY[pointCount - 4] = y;
                break;
        }
        pointCount++;
    }
}
