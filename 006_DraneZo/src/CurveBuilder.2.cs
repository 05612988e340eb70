/// <summary>
/// Gathers points between Begin and End and builds two curve segments from them with
/// CurveFactory.eyxd and the shared source. Begin must run first, since it allocates the arrays
/// that AddPoint fills and End reads. The first point only sets an origin, which offsets the second
/// point. The next two points are stored as given, and points five to seven make up the second
/// segment.
/// </summary>
internal sealed class CurveBuilder
{
    private bool isBuilding;

    private CurveSegment[] segments;

    private CurveSource source;

    private int pointIndex;

    private double[] firstY;

    private double[] firstX;

    private double[] secondY;

    private double[] secondX;

    private double originX;

    private double originY;

    public CurveBuilder(CurveSource source)
    {
        this.isBuilding = false;
        this.source = source;
    }

    public bool IsBuilding()
    {
        return this.isBuilding;
    }

    public CurveSegment[] GetSegments()
    {
        return this.segments;
    }

    public void Begin()
    {
        this.isBuilding = true;
        this.pointIndex = 0;
        this.segments = new CurveSegment[2];
        this.firstY = new double[3];
        this.firstX = new double[3];
        this.secondY = new double[3];
        this.secondX = new double[3];
    }

    public void End()
    {
        // Slots that AddPoint never reached stay zero, so ending early builds segments from zeros.
        this.segments[0] = CurveFactory.eyxd(this.source, this.firstX[0], this.firstY[0], this.firstX[1], this.firstY[1], this.firstX[2], this.firstY[2]);
        this.segments[1] = CurveFactory.eyxd(this.source, this.secondX[0], this.secondY[0], this.secondX[1], this.secondY[1], this.secondX[2], this.secondY[2]);
        this.isBuilding = false;
    }

    public void AddPoint(double x, double y)
    {
        double num = x;
        double num2 = y;
        switch (this.pointIndex)
        {
            case 0:
                this.originX = num;
                this.originY = num2;
                break;
            case 1:
                // Point index 1 fills slot 0 relative to the origin, so origin (10, 5) and point
                // (2, 3) store (12, 8).
                this.firstX[this.pointIndex - 1] = num + this.originX;
                this.firstY[this.pointIndex - 1] = num2 + this.originY;
                break;
            case 2:
            case 3:
                this.firstX[this.pointIndex - 1] = num;
                this.firstY[this.pointIndex - 1] = num2;
                break;
            case 4:
            case 5:
            case 6:
                this.secondX[this.pointIndex - 4] = num;
                this.secondY[this.pointIndex - 4] = num2;
                break;
        }

        // Counting continues past six, so an eighth point matches no case and is dropped.
        this.pointIndex++;
    }
}
