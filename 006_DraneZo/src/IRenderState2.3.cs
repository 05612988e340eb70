/// <summary>
/// Extends IPaintState with text and graphics state, fill color, a hidden flag and stroke style,
/// and can produce a cloned copy of the state.
/// </summary>
internal interface IRenderState2 : IPaintState
{
	TextStateInfo GetTextState();

	void SetTextState(TextStateInfo state);

	GraphicsState2 GetGraphicsState();

	ColorValue GetFillColor();

	void SetFillColor(ColorValue color);

	bool IsHidden();

	void SetHidden(bool hidden);

	StrokeStyle GetStrokeStyle();

	void SetStrokeStyle(StrokeStyle style);

	IRenderState2 CloneState();
}
