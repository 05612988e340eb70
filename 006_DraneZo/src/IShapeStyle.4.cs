/// <summary>
/// wxm style with fill, stroke, scale and a settable double width, which redeclares ToString.
/// </summary>
internal interface IShapeStyle : wxm
{
	wjf GetFill();

	double GetScale();

	double GetWidth();

	void SetWidth(double width);

	jui GetStroke();

	string ToString();
}
