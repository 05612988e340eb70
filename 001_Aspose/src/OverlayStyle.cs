/*
 * Holds an overlay opacity, default 1, and back color, default transparent.
 */
using System.Drawing;
using Aspose.Cells;

internal sealed class OverlayStyle
{
	internal float Opacity = 1f;

	internal Color BackColor = Color.Transparent;

	public OverlayStyle()
	{
	}
}
