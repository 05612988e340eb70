/// <summary>
/// State for a curve or arc. It is initialized from shape settings and a matrix transform, adjusted
/// through angle, position and size accessors, and then passed to an IShapeSettings through Apply.
/// </summary>
internal interface ICurveState
{
	void Initialize(IShapeSettings settings, IMatrixTransform transform);
	void SetStartAngle(double value);
	void SetEndAngle(double value);
	void Apply(IShapeSettings settings);
	double GetX();
	void SetX(double value);
	double GetY();
	void SetY(double value);
	double GetHeight();
	void SetHeight(double value);
	double GetWidth();
	void SetWidth(double value);
	double GetAngle();
}
