/// <summary>
/// Drawing target that draws text in a box with a font, takes draw state and volume control, and
/// yields a rendering result.
/// </summary>
internal interface IDrawingSurface
{
	IStrokeStyle2 GetStrokeStyle();

	void DrawText(FontDescriptor font, double x, double y, string text, double width, double height);

	void SetDrawState(ICounterState state);

	void SetVolumeControl(IVolumeControl control);

	IRenderingResult GetResult();
}
