/*
 * Stroke and fill settings, defaulting to transparent, stroked, zero width, no dashes, opacities
 * and scale of 1, and -1 for cap, join and dash offset.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class LineStyle
	{
		internal Color color = Color.Transparent;
		internal bool isStroked = true;
		internal int lineCapMode = -1;
		internal int lineJoinMode = -1;
		internal float[] dashArray = new float[0];
		internal float dashOffset = -1;
		internal float lineWidth = 0;
		internal float strokeOpacity = 1.0f;
		internal float fillOpacity = 1.0f;
		internal float opacity = 1.0f;
		internal float scale = 1;
	}
}
