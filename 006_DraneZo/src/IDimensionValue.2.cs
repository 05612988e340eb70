/// <summary>
/// Unit-bearing number with settable value and scale, plus offset, bounds and origin.
/// </summary>
internal interface IDimensionValue
{
	cio GetUnit();

	double GetValue();

	void SetValue(double value);

	double GetOffset();

	weq GetBounds();

	IPoint GetOrigin();

	double GetScale();

	void SetScale(double scale);

	string ToString();
}
