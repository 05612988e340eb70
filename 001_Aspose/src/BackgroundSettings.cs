/*
 * Holds a background's kind, its foreground and background colors (each created with
 * CellColor2(false)) and optional image data.
 */
using Aspose.Cells;

internal sealed class BackgroundSettings
{
	internal BackgroundType BackgroundKind;
	internal CellColor2 ForegroundColor = new CellColor2(false);
	internal CellColor2 BackgroundColor = new CellColor2(false);
	internal GradientData Image;

	public BackgroundSettings()
	{
	}
}
