/// <summary>
/// Holds X and Y scales as doubles, reports a rotation, and transforms a page style with a numeric
/// helper.
/// </summary>
internal interface IScaleAdjuster
{
	void Transform(IPageStyle style, INumericHelper helper);

	void SetScaleX(double value);

	void SetScaleY(double value);

	double GetScaleX();

	double GetScaleY();

	double GetRotation();
}
