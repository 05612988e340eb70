/// <summary>
/// Read-only view of a graphics state: its transform, stroke, fill, background, border and text
/// colors, and its font.
/// </summary>
internal interface IGraphicsState
{
	Transform2D GetTransform();
	ColorValue GetStrokeColor();
	ColorValue GetFillColor();
	ColorValue GetBackgroundColor();
	ColorValue GetBorderColor();
	ColorValue GetTextColor();
	FontState GetFont();
}
