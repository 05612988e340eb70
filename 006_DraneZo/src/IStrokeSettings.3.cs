/// <summary>
/// Sets stroke width, miter limit and dashing, and returns a dash pattern typed as Page2.
/// </summary>
internal interface IStrokeSettings
{
	void SetLineWidth(double width);

	void SetMiterLimit(double limit);

	void SetDashed(bool dashed);

	Page2 GetDashPattern();
}
