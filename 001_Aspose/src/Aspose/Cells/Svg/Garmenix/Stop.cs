/*
 * A gradient stop's color and opacity, defaulting to transparent and 1.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class Stop
	{
		internal Single Opacity = 1f;
		internal Color Color = Color.Transparent;
	}
}
