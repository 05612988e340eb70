/*
 * Draws a diamond whose four vertices are the midpoints of the bounding rectangle's edges. Its
 * text goes in the central half of the shape's actual rectangle. When vertical overflow is
 * allowed, that text box grows around its centre to fit the measured text.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	///  菱形
	/// </summary>
	internal class ShapeDiamondShape2007 : BaseShape
	{
		internal ShapeDiamondShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// This shape is positioned by rectangle.X and Y rather than the render offsets. The
			// points go top, right, bottom, left.
			GraphicsPath NewGraph = new GraphicsPath();

			PointF[] OriginalPoints = new PointF[4];
			OriginalPoints[0] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Y);
			OriginalPoints[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);

			OriginalPoints[2] = new PointF(rectangle.Width / 2 + rectangle.X, rectangle.Height + rectangle.Y);
			OriginalPoints[3] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
            
            NewGraph.AddLine(OriginalPoints[0], OriginalPoints[1]);
            NewGraph.AddLine(OriginalPoints[1], OriginalPoints[2]);
            NewGraph.AddLine(OriginalPoints[2], OriginalPoints[3]);
            NewGraph.AddLine(OriginalPoints[3], OriginalPoints[0]);            
            
            NewGraph.CloseFigure();            
            return NewGraph;
		}

		internal override void DrawText()
		{
			// The text box is ActualRect inset by 25% on every side, which keeps it inside the
			// diamond.
			RectangleF rectText = new RectangleF(
				_shape.ActualRect.X + _shape.ActualRect.Width * 0.25f,
				_shape.ActualRect.Y + _shape.ActualRect.Height * 0.25f,
				_shape.ActualRect.Width * 0.5f,
				_shape.ActualRect.Height * 0.5f);
			// The margins are removed only to measure the text against the inner area and are then
			// added back, so base.DrawText receives the rectangle including margins.
			if (_shape.SourceShape.TextVerticalOverflow == Aspose.Cells.Drawing.TextOverflowType.Overflow)
			{
				rectText.X += (float)_shape.TextFrame.LeftMargin;
				rectText.Width -= (float)(_shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin);
				rectText.Y += (float)_shape.TextFrame.TopMargin;
				rectText.Height -= (float)(_shape.TextFrame.TopMargin + _shape.TextFrame.BottomMargin);
				SizeF textSize = UtilShape2007.GetSizeOfText(_graphics, _shape, rectText, _shape.Text, 
                    _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment,
                    _shape.TextVerticalAlignment, _shape.TextDirection);
				// Text taller than the box grows it equally up and down. For example, an inner
				// height of 40 with a text height of 60 moves Y up by 10 and sets the height to
				// 60.
				if (textSize.Height > rectText.Height)
				{
					rectText.Y -= (textSize.Height - rectText.Height) / 2;
					rectText.Height = textSize.Height;
				}
				rectText.X -= (float)_shape.TextFrame.LeftMargin;
				rectText.Width += (float)(_shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin);
				rectText.Y -= (float)_shape.TextFrame.TopMargin;
				rectText.Height += (float)(_shape.TextFrame.TopMargin + _shape.TextFrame.BottomMargin);
			}

			base.DrawText(rectText);
		}
	}
}
