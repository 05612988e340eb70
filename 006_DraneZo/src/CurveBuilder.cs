/// <summary>
/// Collects points for two three-point curves and turns them into two shapes. BeginCurve must run
/// first, because it resets the point counter and allocates the result slots and coordinate arrays
/// that AddPoint and EndCurve write to. AddPoint calls are positional: the first sets an origin,
/// the next three fill the first curve, the following three fill the second, and later calls are
/// ignored. EndCurve passes each curve's points to ShapeBuilder2.AddCurve and stores both results
/// for GetCurves.
/// </summary>
internal sealed class CurveBuilder
{
    private bool _isBuilding;
    private BoundingBox3D[] _curves;
    private IDocumentPartFactory _factory;
    private int _pointIndex;
    private double[] _firstY;
    private double[] _firstX;
    private double[] _secondY;
    private double[] _secondX;
    private double _originX;
    private double _originY;

    public CurveBuilder(IDocumentPartFactory factory)
    {
        this._isBuilding = false;
        this._factory = factory;
    }

    public bool IsBuilding()
    {
        var value = this._isBuilding;
        return value;
    }

    public BoundingBox3D[] GetCurves()
    {
        var value = this._curves;
        return value;
    }

    public void BeginCurve()
    {
        this._isBuilding = true;
        this._pointIndex = 0;
        this._curves = new BoundingBox3D[2];
        this._firstY = new double[3];
        this._firstX = new double[3];
        this._secondY = new double[3];
        this._secondX = new double[3];
    }

    public void EndCurve()
    {
        // Points that were never supplied stay 0, because BeginCurve allocates fresh arrays.
        this._curves[0] = ShapeBuilder2.AddCurve(this._factory, this._firstX[0], this._firstY[0], this._firstX[1], this._firstY[1], this._firstX[2], this._firstY[2]);
        this._curves[1] = ShapeBuilder2.AddCurve(this._factory, this._secondX[0], this._secondY[0], this._secondX[1], this._secondY[1], this._secondX[2], this._secondY[2]);
        this._isBuilding = false;
    }

    public void AddPoint(double toPosX, double toPosY)
    {
        var resultX = toPosX;
        var resultY = toPosY;
        // The counter picks the slot, and only the first curve point is offset by the origin. For
        // example, AddPoint(10, 20) then AddPoint(1, 2) stores (11, 22), while points 2 to 6 are
        // stored as given.
        switch (this._pointIndex)
        {
            default:
                break;
            case 0:
                this._originX = resultX;
                this._originY = resultY;
                break;
            case 1:
                this._firstX[this._pointIndex - 1] = resultX + this._originX;
                this._firstY[this._pointIndex - 1] = resultY + this._originY;
                break;
            case 2:
            case 3:
                this._firstX[this._pointIndex - 1] = resultX;
                this._firstY[this._pointIndex - 1] = resultY;
                break;
            case 4:
            case 5:
            case 6:
                this._secondX[this._pointIndex - 4] = resultX;
                this._secondY[this._pointIndex - 4] = resultY;
                break;
        }

        this._pointIndex++;
    }
}
