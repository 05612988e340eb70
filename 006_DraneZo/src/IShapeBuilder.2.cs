/// <summary>
/// Takes a MoveTo point and osl segments and builds a FontRequest.
/// </summary>
internal interface IShapeBuilder
{
	void MoveTo(double x, double y);

	void Append(osl segment);

	FontRequest Build();
}
