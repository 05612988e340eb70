/// <summary>
/// Reports an IStyle and a Unit, four margins and four paddings as floats, and an int column count.
/// </summary>
internal interface IStyleMetrics
{
	IStyle GetStyle();

	Unit GetUnit();

	float GetMarginTop();

	float GetMarginBottom();

	float GetMarginLeft();

	float GetMarginRight();

	float GetPaddingTop();

	float GetPaddingBottom();

	float GetPaddingLeft();

	float GetPaddingRight();

	int GetColumnCount();
}
