/// <summary>
/// Get and set pairs for a transform, plus a nullable miter limit and a nullable line width.
/// </summary>
internal interface IGraphicsState4
{
	ElementContainer2 GetTransform();

	void SetTransform(ElementContainer2 p0);

	float? GetMiterLimit();

	void SetMiterLimit(float? p0);

	float? GetLineWidth();

	void SetLineWidth(float? p0);
}
