/*
 * A plain holder for a shadow's kind, tint colour, X and Y offsets and blur, with no behaviour.
 */
using Aspose.Cells;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ShadingOptions2
{
	internal ShadowKind kind;

	internal Color tint;

	internal double offsetX;

	internal double offsetY;

	internal double blur;

	public ShadingOptions2()
	{
	}
}
