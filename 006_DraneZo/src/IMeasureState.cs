/// <summary>
/// Measurement state with setters for width and height, get and set for X, Y, Left and Right, and a
/// getter only for Bottom.
/// </summary>
internal interface IMeasureState
{
	void Apply(IAnimationState p0, IMeasurementPolicy p1);

	void SetWidth(double p0);

	void SetHeight(double p0);

	void Measure(IAnimationState p0);

	double GetX();

	void SetX(double p0);

	double GetY();

	void SetY(double p0);

	double GetLeft();

	void SetLeft(double p0);

	double GetRight();

	void SetRight(double p0);

	double GetBottom();
}
