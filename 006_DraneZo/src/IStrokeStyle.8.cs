/// <summary>
/// Sets a stroke from an integer style, a colour and a float width.
/// </summary>
internal interface IStrokeStyle {
	void SetStroke(int style, System.Drawing.Color color, float width);
}
