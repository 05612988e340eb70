/*
 * Draws an accent border callout with a two-segment leader: a box, a vertical accent bar and a
 * bent leader line, placed by six adjustment values scaled to the shape size. The constructor
 * makes the same LineDrawType transform choices as the one-segment callout. GenerateRoundedGraph
 * and DrawText delegate to static helpers that take the shape as an argument, and GetBorder merges
 * the two paths that GetBorderPath returns. Unlike the one-segment callout, the box is never
 * shifted to make room for the leader, and the text fills the plain shape bounds.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
  internal class AccentBorderCallout2Shape2007 : BaseShape
  {
    internal AccentBorderCallout2Shape2007(AbstractGraphics g,
                    float x, float y, ShapeShape2007 shape)
      : base(g, x, y, shape)
    {
      // IsFlipV maps y to Height - y, IsFlipH negates both axes within ActualRect, and IsFlipHV
      // maps x to Width - x, each multiplied on after RestoreRootTransorm.
      switch (_shape.LineDrawType)
      {
        case ShapeDrawType2007.None:
          break;
        case ShapeDrawType2007.IsFlipV:
          Matrix matrixH = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(matrixH);
          break;
        case ShapeDrawType2007.IsFlipH:
          Matrix matrixW = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(matrixW);
          break;
        case ShapeDrawType2007.IsFlipHV:
          Matrix matrix = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(matrix);
          break;
        default:
          break;
      }

    }

    internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
    {
      return GetBorder(_shape, rectangle);
    }

    internal static GraphicsPath GetBorder(BaseShapeDrawing shape,
                                           RectangleF rectangle)
    {
      // Relies on GetBorderPath returning the box at index 0 and the leader lines at index 1;
      // passing false to AddPath keeps each added figure separate instead of joining it to the
      // previous one.
      GraphicsPath[] paths = GetBorderPath(shape, rectangle);
      GraphicsPath path = new GraphicsPath();
      path.AddPath(paths[0], false);
      path.AddPath(paths[1], false);
      return path;
    }

    internal static GraphicsPath[] GetBorderPath(BaseShapeDrawing shape,
                                           RectangleF rectangle)
    {
      float x = rectangle.X;
      float y = rectangle.Y;
      float width = rectangle.Width;
      float height = rectangle.Height;
      float adJustValue1 = 0;
      float adJustValue2 = 0;
      float adJustValue3 = 0;
      float adJustValue4 = 0;
      float adJustValue5 = 0;
	  float adJustValue6 = 0;
      // The divisor comes from ShapeUtil.GetProportion for the shape's Is03 flag rather than from
      // BaseShape.Proportion.
      float proportion = ShapeUtil.GetProportion(shape.Is03);
      if (shape.Geometry != null)
      {
        // Needs at least six values. The x positions come from indexes 5, 1 and 3 scaled by width,
        // and the y positions from 4, 0 and 2 scaled by height; they pair into the leader's free
        // end (5, 4), its bend (3, 2) and its point on the accent bar (1, 0).
        if (shape.Geometry.AdjustValues.Count > 5)
        {
          adJustValue1 = Convert.ToSingle(
            shape.Geometry.AdjustValues[5]) / proportion * shape.Width;
          adJustValue2 = Convert.ToSingle(
            shape.Geometry.AdjustValues[4]) / proportion * shape.Height;
          adJustValue3 = Convert.ToSingle(
            shape.Geometry.AdjustValues[1]) / proportion * shape.Width;
          adJustValue4 = Convert.ToSingle(
            shape.Geometry.AdjustValues[0]) / proportion * shape.Height;
          adJustValue5 = Convert.ToSingle(
            shape.Geometry.AdjustValues[3]) / proportion * shape.Width;
          adJustValue6 = Convert.ToSingle(
            shape.Geometry.AdjustValues[2]) / proportion * shape.Height;
        }
        else
        {
          adJustValue1 = -46667 / proportion * shape.Width;
          adJustValue2 = 112500 / proportion * shape.Height;
          adJustValue3 = -8333 / proportion * shape.Width;
          adJustValue4 = 18750 / proportion * shape.Height;
          adJustValue5 = -16667 / proportion * shape.Width;
          adJustValue6 = 18750 / proportion * shape.Height;
        }
      }
      else
      {
        adJustValue1 = -46667 / proportion * shape.Width;
        adJustValue2 = 112500 / proportion * shape.Height;
        adJustValue3 = -8333 / proportion * shape.Width;
        adJustValue4 = 18750 / proportion * shape.Height;
        adJustValue5 = -16667 / proportion * shape.Width;
        adJustValue6 = 18750 / proportion * shape.Height;
      }
      // Both offsets stay zero, so every leader point is the rectangle origin plus its scaled
      // value, and the box is the rectangle itself.
      float otherDotx = 0;
      float otherDoty = 0;
      GraphicsPath graphicsPath1 = new GraphicsPath();
      graphicsPath1.AddRectangle(rectangle);
      GraphicsPath graphicsPath2 = new GraphicsPath();
      // The leader runs from its free end to the bend, then from the bend to the bar; StartFigure
      // before each later line makes each segment and the bar an open figure of its own, not
      // joined to the previous end.
      graphicsPath2.AddLine(x + adJustValue1 + otherDotx, y + adJustValue2 + otherDoty,
        x + adJustValue5 + otherDotx, y + adJustValue6 + otherDoty);
      graphicsPath2.StartFigure();
      graphicsPath2.AddLine(x + adJustValue5 + otherDotx, y + adJustValue6 + otherDoty,
        x + adJustValue3 + otherDotx, y + adJustValue4 + otherDoty);
      graphicsPath2.StartFigure();
      graphicsPath2.AddLine(x + adJustValue3 + otherDotx, y, x + adJustValue3 + otherDotx,
        y + height);
      return new GraphicsPath[] { graphicsPath1, graphicsPath2 };
    }

    internal override void DrawText()
    {
      DrawTextContent(_graphics, _shape);
    }

    /// <summary>
    /// Takes the text area straight from the shape's position and size, inset by half the line
    /// weight. Left or Top alignment moves it right by the font offset, Bottom or Right narrows it,
    /// and text that is exactly one newline is not drawn.
    /// </summary>
    internal static void DrawTextContent(AbstractGraphics g, BaseShapeDrawing shape)
    {
      RectangleF textRect = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
      if (!shape.Line.IsNoLine)
      {
        textRect.Inflate(-(shape.Line.Weight / 2f), -(shape.Line.Weight / 2f));
      }
      float textOffWidth = UtilShape2007.GetTextOffSetWidth(shape.Font);

      if (shape.TextHorizontalAlignment == TextAlignmentType.Left
          || shape.TextHorizontalAlignment == TextAlignmentType.Top)
      {
        textRect.X += textOffWidth;
      }
      else if (shape.TextHorizontalAlignment == TextAlignmentType.Bottom
         || shape.TextHorizontalAlignment == TextAlignmentType.Right)
      {
        textRect.Width -= textOffWidth;
      }

      if (shape.Text.Equals("\n"))
      {
      }
      else
        UtilShape2007.DrawText(g, shape, textRect,
                               shape.Text, shape.TextOrientation,
                               shape.Font, shape.FontColor,
                               shape.TextHorizontalAlignment,
                               shape.TextVerticalAlignment,
                               shape.TextDirection);
    }
  }
}
