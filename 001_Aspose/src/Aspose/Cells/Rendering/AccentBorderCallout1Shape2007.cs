/*
 * Draws an accent border callout with one leader: a box, a vertical accent bar at the leader's
 * first end and a single leader segment, all placed by four adjustment values scaled to the shape
 * size. The constructor composes a mirror or half turn onto the graphics transform according to
 * LineDrawType, GenerateRoundedGraph builds the outline, and DrawText places the text. Both
 * methods derive the same offsets from the adjustment values, so the text follows a box that was
 * shifted to make room for the leader; a change to that logic belongs in both.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
  internal class AccentBorderCallout1Shape2007 : BaseShape
  {
    internal AccentBorderCallout1Shape2007(AbstractGraphics g,
                    float x, float y, ShapeShape2007 shape)
      : base(g, x, y, shape)
    {
      // Each matrix is multiplied on after RestoreRootTransorm runs, so it applies on top of
      // whatever state that call leaves. IsFlipV maps y to Height - y; IsFlipH maps x to Width - x
      // and y to Height - y, a half turn within ActualRect; IsFlipHV maps x to Width - x.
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
      GraphicsPath path = new GraphicsPath();
      float x = rectangle.X;
      float y = rectangle.Y;
      float width = rectangle.Width;
      float height = rectangle.Height;
      float adJustValue1 = 0;
      float adJustValue2 = 0;
      float adJustValue3 = 0;
      float adJustValue4 = 0;

      if (_shape.Geometry != null)
      {
        // Needs at least four values: indexes 1 and 3 become x positions scaled by the shape
        // width, and indexes 0 and 2 become y positions scaled by its height; otherwise, as with
        // no geometry, the fixed defaults apply.
        if (_shape.Geometry.AdjustValues.Count > 3)
        {
          adJustValue1 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) /
                    BaseShape.Proportion * _shape.Width;
          adJustValue2 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) /
                    BaseShape.Proportion * _shape.Width;
          adJustValue3 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) /
                    BaseShape.Proportion * _shape.Height;
          adJustValue4 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) /
                    BaseShape.Proportion * _shape.Height;

        }
        else
        {
          adJustValue1 = -8333 / BaseShape.Proportion * _shape.Width;
          adJustValue2 = -38333 / BaseShape.Proportion * _shape.Width;
          adJustValue3 = 18750 / BaseShape.Proportion * _shape.Height;
          adJustValue4 = 112500 / BaseShape.Proportion * _shape.Height;
        }
      }
      else
      {
        adJustValue1 = -8333 / BaseShape.Proportion * _shape.Width;
        adJustValue2 = -38333 / BaseShape.Proportion * _shape.Width;
        adJustValue3 = 18750 / BaseShape.Proportion * _shape.Height;
        adJustValue4 = 112500 / BaseShape.Proportion * _shape.Height;
      }

      // Sorting each pair into min and max lets the overshoot checks below see the leader's full
      // extent, whichever end is which.
      float realAdJustValue1 = ((adJustValue1 > adJustValue2) ? adJustValue2 : adJustValue1);
      float realAdJustValue2 = ((adJustValue1 < adJustValue2) ? adJustValue2 : adJustValue1);
      float realAdJustValue3 = ((adJustValue3 > adJustValue4) ? adJustValue4 : adJustValue3);
      float realAdJustValue4 = ((adJustValue3 < adJustValue4) ? adJustValue4 : adJustValue3);

      float leftOffset = 0;
      float rightOffset = 0;
      float topOffset = 0;
      float bottomOffset = 0;

      // A leader reaching left of or above the rectangle shifts the box and the lines right or
      // down by the overshoot. Example: width 100, x values -10 and -40 give leftOffset 40, so the
      // box starts at x + 40 and the leader runs from x + 30 to x + 0.
      if (realAdJustValue1 < 0)
      {
        leftOffset = -realAdJustValue1;
      }
      // Overshoot past the right or bottom edge is used only when a flip below turns it into the
      // left or top shift.
      if (realAdJustValue2 > width)
      {
        rightOffset = realAdJustValue2 - width;
      }
      if (realAdJustValue4 > height)
      {
        bottomOffset = realAdJustValue4 - height;
      }
      if (realAdJustValue3 < 0)
      {
        topOffset = -realAdJustValue3;
      }
      // A horizontal flip mirrors the x values about the width, so -10 in a width of 100 becomes
      // 110, and a reach past the right edge becomes a reach past the left, hence rightOffset
      // replaces leftOffset; the vertical flip does the same with y.
      if (_shape.IsHorizonalFlipped)
      {
        adJustValue1 = -adJustValue1 + width;
        adJustValue2 = -adJustValue2 + width;
        leftOffset = rightOffset;
      }
      if (_shape.IsVerticalFlipped)
      {
        adJustValue3 = -adJustValue3 + height;
        adJustValue4 = -adJustValue4 + height;
        topOffset = bottomOffset;
      }
      RectangleF r = new RectangleF(x + leftOffset, y + topOffset, width, height);
      // AddRectangle closes its own figure, so the leader line starts a new one; StartFigure keeps
      // the accent bar, which spans the full height at the first leader x, from being joined to
      // the leader's end.
      path.AddRectangle(r);
      path.AddLine(x + adJustValue1 + leftOffset, y + adJustValue3 + topOffset,
        x + adJustValue2 + leftOffset, y + adJustValue4 + topOffset);
      path.StartFigure();
      path.AddLine(x + adJustValue1 + leftOffset, y + topOffset,
        x + adJustValue1 + leftOffset, y + height + topOffset);
      return path;
    }

    /// <summary>
    /// Repeats the outline's offset steps on the shape's own position and size, so the text area
    /// lands on the shifted box.
    /// </summary>
    internal override void DrawText()
    {
      float x = _shape.X;
      float y = _shape.Y;
      float width = _shape.Width;
      float height = _shape.Height;
      float adJustValue1 = 0;
      float adJustValue2 = 0;
      float adJustValue3 = 0;
      float adJustValue4 = 0;
      if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 3)
      {
        adJustValue1 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) /
                        BaseShape.Proportion * _shape.Width;
        adJustValue2 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) /
                        BaseShape.Proportion * _shape.Width;
        adJustValue3 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) /
                        BaseShape.Proportion * _shape.Height;
        adJustValue4 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) /
                        BaseShape.Proportion * _shape.Height;
      }
      else
      {
        adJustValue1 = -8333 / BaseShape.Proportion * _shape.Width;
        adJustValue2 = -38333 / BaseShape.Proportion * _shape.Width;
        adJustValue3 = 18750 / BaseShape.Proportion * _shape.Height;
        adJustValue4 = 112500 / BaseShape.Proportion * _shape.Height;
      }

      float realAdJustValue1 = ((adJustValue1 > adJustValue2) ? adJustValue2 : adJustValue1);
      float realAdJustValue2 = ((adJustValue1 < adJustValue2) ? adJustValue2 : adJustValue1);
      float realAdJustValue3 = ((adJustValue3 > adJustValue4) ? adJustValue4 : adJustValue3);
      float realAdJustValue4 = ((adJustValue3 < adJustValue4) ? adJustValue4 : adJustValue3);

      float leftOffset = 0;
      float rightOffset = 0;
      float topOffset = 0;
      float bottomOffset = 0;

      if (realAdJustValue1 < 0)
      {
        leftOffset = -realAdJustValue1;
      }
      if (realAdJustValue2 > width)
      {
        rightOffset = realAdJustValue2 - width;
      }
      if (realAdJustValue4 > height)
      {
        bottomOffset = realAdJustValue4 - height;
      }
      if (realAdJustValue3 < 0)
      {
        topOffset = -realAdJustValue3;
      }
      if (_shape.IsHorizonalFlipped)
      {
        adJustValue1 = -adJustValue1 + width;
        adJustValue2 = -adJustValue2 + width;
        leftOffset = rightOffset;
      }
      if (_shape.IsVerticalFlipped)
      {
        adJustValue3 = -adJustValue3 + height;
        adJustValue4 = -adJustValue4 + height;
        topOffset = bottomOffset;
      }

      RectangleF textRect = new RectangleF(x + leftOffset, y + topOffset, width, height);
      // Insets the area by half the stroke weight on each side; a weight of 2 takes 2 off both
      // width and height.
      if (!_shape.Line.IsNoLine)
      {
        textRect.Inflate(-(_shape.Line.Weight / 2f), -(_shape.Line.Weight / 2f));
      }

      float textOffWidth = UtilShape2007.GetTextOffSetWidth(_shape.Font);

      // Left or Top moves the area right by the font's offset width without narrowing it; Bottom
      // or Right narrows it instead; any other alignment leaves it as it is.
      if (_shape.TextHorizontalAlignment == TextAlignmentType.Left
          || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
      {
        textRect.X += textOffWidth;
      }
      else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom
         || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
      {
        textRect.Width -= textOffWidth;
      }

      // Text that is exactly one newline is not drawn.
      if (_shape.Text.Equals("\n"))
      {
      }
      else
        UtilShape2007.DrawText(_graphics, this._shape, textRect,
                               this._shape.Text, this._shape.TextOrientation,
                               this._shape.Font, this._shape.FontColor,
                               this._shape.TextHorizontalAlignment,
                               this._shape.TextVerticalAlignment,
                               this._shape.TextDirection);
    }
  }
}
