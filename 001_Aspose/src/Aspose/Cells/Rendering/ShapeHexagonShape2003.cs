using System;
using System.Drawing;
using System.Drawing.Drawing2D;
#if NET7_0_OR_GREATER
using Aspose.Cells.Internal.Rendering;
#endif
#if NET30_OR_GREATER && !NETSTANDARD
#else
using Aspose.Cells.Internal.Rendering;
#endif

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Class of Hexagon
	/// </summary>
	internal class ShapeHexagonShape2003 : BaseShape
	{
		internal ShapeHexagonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            float num = 0f;
            if (_shape.Geometry.AdjustValues.Count > 0)
			{
				num = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion;
            }
            else
            {
                num = Math.Min(rectangle.Width, rectangle.Height) * 0.24f;
			}
			if (num <= 0f)
			{
                graphicsPath.AddRectangle(rectangle);
				graphicsPath.CloseFigure();
				return graphicsPath;
            }
			PointF[] array = new PointF[6];
			array[0] = new PointF(num + _offsetX, _offsetY);
			array[1] = new PointF(rectangle.Width - num + _offsetX, _offsetY);
			array[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2f + _offsetY);
			array[3] = new PointF(rectangle.Width - num + _offsetX, rectangle.Height + _offsetY);
			array[4] = new PointF(num + _offsetX, rectangle.Height + _offsetY);
			array[5] = new PointF(_offsetX, rectangle.Height / 2f + _offsetY);
            graphicsPath.AddLine(array[0], array[1]);
            graphicsPath.AddLine(array[1], array[2]);
            graphicsPath.AddLine(array[2], array[3]);
            graphicsPath.AddLine(array[3], array[4]);
            graphicsPath.AddLine(array[4], array[5]);
            graphicsPath.AddLine(array[5], array[0]);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }

    }
}
