/*
 * Builds a ring as one path holding two ellipses. The outer ellipse fills OriginalRect at the
 * render offsets, and the inner one is inset by the adjust fraction of the smaller side.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 圆环
	/// </summary>
	internal class ShapeDonutShape2007 : BaseShape
	{
		internal ShapeDonutShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
			{
			}

		/// <summary>
		/// 绘制Path，两个同心圆
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = _offsetX;
			float y = _offsetY;
			float w = _shape.OriginalRect.Width;
			float h = _shape.OriginalRect.Height;
			// adjustValue is the first adjust value over Proportion, or 0.25 by default.
			float adjustValue = 0f;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					adjustValue = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
				else
				{
					adjustValue = 0.25f;
				}
			}
			else
			{
				adjustValue = 0.25f;
			}
			GraphicsPath NewGraph = new GraphicsPath();
            RectangleF rect = new RectangleF(x,y,w,h);
            NewGraph.AddEllipse(rect);

            // Inflate with negative amounts shrinks each side by adjustValue × min(w, h). For
            // example, 100×60 at 0.25 insets 15 all round, giving a 70×30 inner ellipse.
            float cx=w > h ? h: w;                        
            rect.Inflate(-adjustValue * cx, -adjustValue * cx);
			NewGraph.AddEllipse(rect);

            return NewGraph;
		}
	}
}
