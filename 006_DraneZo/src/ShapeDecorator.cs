/*
 * Draws a box's fill and its four border edges as paths added to a styled target. Draw passes this
 * node and a side value to DrawDecoration. DrawDecoration needs a border query result to draw
 * anything, derives a corner radius from a round corner child and fills through the layer child.
 * It then strokes one edge per border index: 0 top, 1 right, 2 bottom, 3 left. PathBuilder turns
 * rows of relative coordinates into lines and cubic curves scaled by the bounds and radius, and
 * ApplyRotation rotates each finished path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeDecorator : ContainerNode2
{
  internal override ConfigNode ParentNode()
  {
    return new ShapeDecorator();
  }

  internal static string DisplayName()
  {
    return StringDecoder2.GetString(1580922049);
  }

  internal override string GetName()
  {
    return DisplayName();
  }

  internal override string[] GetChildNames()
  {
    // These three names match the children DrawDecoration looks up: the corner value, the border
    // category and the layer.
    return new string[] { NumericValueReader2.GetTag(), SettingsReader2.GetCategoryName(), LayerElement.GetTypeName() };
  }

  private static void AppendSegments(ClosedPath source, ClosedPath destination)
  {
    // Adds each child of source to destination in index order, so the four corner paths form one
    // outline.
    for (int index = 0; index < source.GetChildCount(); index++)
      destination.AddChild(source[index]);
  }

  internal static void DrawDecoration(ContainerNode2 container, EnumNameParser.PageSide side, StyledElement3 target, PointF location, SizeF size, float rotation, ColorMode2 mode, bool skipBorders)
  {
    ItemCollection24 borders = container.Query(string.Format(StringDecoder2.GetString(1580918346), SettingsReader2.GetCategoryName()));
    // Without a border query result nothing is drawn, not even the fill.
    if (borders == null)
      return;

    PathBuilder builder = new PathBuilder();
    PointF radius = PointF.Empty;
    NumericValueReader2 corner = container.FindChild(NumericValueReader2.GetTag()) as NumericValueReader2;
    // Only a round corner sets a radius, which is twice its value on both axes: a value of 5 gives
    // (10, 10). A value of 0 leaves the radius empty, so the box is drawn square.
    if (corner != null && corner.GetColorValue() == EnumNameParser.BorderCorner.Round)
    {
      float diameter = corner.GetFloatValue() * 2f;
      radius = new PointF(diameter, diameter);
    }

    RectangleF bounds = new RectangleF(location, size);
    LayerElement layer = container.FindChild(LayerElement.GetTypeName()) as LayerElement;
    // The fill is drawn only when a layer child exists.
    if (layer != null)
    {
      ColorValue9 fillColor = null;
      GraphicsPath2 fillPath = new GraphicsPath2();
      if (radius.IsEmpty)
      {
        ClosedPath rectangle = new ClosedPath();
        fillPath.AddChild(rectangle);
        rectangle.AddRectangle(bounds);
        rectangle.SetClosed(true);
      }
      else
      {
        ClosedPath rounded = new ClosedPath();
        AppendSegments(builder.BuildTopLeftCorner(bounds, radius, radius), rounded);
        AppendSegments(builder.BuildTopRightCorner(bounds, radius, radius), rounded);
        AppendSegments(builder.BuildBottomRightCorner(bounds, radius, radius), rounded);
        AppendSegments(builder.BuildBottomLeftCorner(bounds, radius, radius), rounded);
        fillPath.AddChild(rounded);
        fillPath.SetFillRule(FillMode.Winding);
        // corner is non-null here, because the radius is non-empty only when a round corner was
        // found. The fill color stays null unless its setting yields a string.
        VersionSetting fillSetting = corner.FindChild(VersionSetting.DefaultName()) as VersionSetting;
        if (fillSetting != null && fillSetting.ReadString() != null)
          fillColor = fillSetting.ReadVersion();
      }
      layer.Draw(target, location, size, fillPath, fillColor);
      ApplyRotation(rotation, fillPath);
    }

    // With skipBorders set, only the fill is drawn.
    if (skipBorders)
      return;

    if (borders.GetCount() > 0)
    {
      SettingsReader2 border = null;
      Vector42 widths = default(Vector42);
      // A missing border index reuses the previous border, so two borders of width 1 and 3 give
      // widths 1, 3, 3, 3, and a single border sets all four.
      for (int index = 0; index < 4; index++)
      {
        if (index < borders.GetCount())
          border = borders.GetAt(index) as SettingsReader2;
        widths[index] = border.LookupFloatValue();
      }

      float inset = 0f;
      // Left moves each edge out by half its border width and Right moves it in by half; any other
      // side keeps the bounds.
      switch (side)
      {
        case EnumNameParser.PageSide.Left:
          inset = 0.5f;
          break;
        case EnumNameParser.PageSide.Right:
          inset = -0.5f;
          break;
      }

      // For example, bounds 0, 0, 100, 50 with all widths 2 on the Left side give outer edges -1,
      // -1, 101, 51.
      RectangleF outer = RectangleF.FromLTRB(bounds.Left - inset * widths[3], bounds.Top - inset * widths[0], bounds.Right + inset * widths[1], bounds.Bottom + inset * widths[2]);

      for (int index = 0; index < 4; index++)
      {
        // The same carry-over applies here, so a single border strokes all four edges.
        if (index < borders.GetCount())
          border = borders.GetAt(index) as SettingsReader2;
        // Borders in a hidden, inactive or invisible state draw no edge.
        if (border == null
            || border.LookupCewValue() == EnumNameParser.ElementVisibility.Hidden
            || border.LookupCewValue() == EnumNameParser.ElementVisibility.Inactive
            || border.LookupCewValue() == EnumNameParser.ElementVisibility.Invisible)
          continue;

        float borderWidth = border.LookupFloatValue();
        // A width of exactly zero draws nothing.
        if (borderWidth.Equals(0f))
          continue;

        // Edges are black unless a color setting exists and its flag is set.
        ColorValue9 color = ColorValue9.Black;
        VersionSetting colorSetting = border.FindChild(VersionSetting.DefaultName()) as VersionSetting;
        if (colorSetting != null && colorSetting.ReadFlag())
          color = colorSetting.ReadVersion();

        switch (index)
        {
          case 0:
            // The top edge needs mode Both or Top, and the bottom edge needs Both or Bottom; the
            // right and left edges ignore the mode.
            if (mode != ColorMode2.Both && mode != ColorMode2.Top)
              continue;
            StrokeStyle5 topStroke = new StrokeStyle5(color, border.LookupFloatValue());
            ApplyLineStyle(topStroke, border.LookupCfqValue());
            GraphicsPath2 topPath = new GraphicsPath2(topStroke);
            // Square edges run clockwise around outer: the top goes left to right, the right top
            // to bottom, the bottom right to left and the left bottom to top. Rounded edges use
            // the matching corner piece of outer instead of a straight line.
            if (radius.IsEmpty)
            {
              ClosedPath topLine = new ClosedPath();
              topPath.AddChild(topLine);
              topLine.AddLine(new PointF(outer.Left, outer.Top), new PointF(outer.Right, outer.Top));
            }
            else
            {
              topPath.AddChild(builder.BuildTopLeftCorner(outer, radius, radius));
            }
            ApplyRotation(rotation, topPath);
            target.AddChild(topPath);
            break;
          case 1:
            StrokeStyle5 rightStroke = new StrokeStyle5(color, border.LookupFloatValue());
            ApplyLineStyle(rightStroke, border.LookupCfqValue());
            GraphicsPath2 rightPath = new GraphicsPath2(rightStroke);
            if (radius.IsEmpty)
            {
              ClosedPath rightLine = new ClosedPath();
              rightPath.AddChild(rightLine);
              rightLine.AddLine(new PointF(outer.Right, outer.Top), new PointF(outer.Right, outer.Bottom));
            }
            else
            {
              rightPath.AddChild(builder.BuildTopRightCorner(outer, radius, radius));
            }
            ApplyRotation(rotation, rightPath);
            target.AddChild(rightPath);
            break;
          case 2:
            if (mode != ColorMode2.Both && mode != ColorMode2.Bottom)
              continue;
            StrokeStyle5 bottomStroke = new StrokeStyle5(color, border.LookupFloatValue());
            ApplyLineStyle(bottomStroke, border.LookupCfqValue());
            GraphicsPath2 bottomPath = new GraphicsPath2(bottomStroke);
            if (radius.IsEmpty)
            {
              ClosedPath bottomLine = new ClosedPath();
              bottomPath.AddChild(bottomLine);
              bottomLine.AddLine(new PointF(outer.Right, outer.Bottom), new PointF(outer.Left, outer.Bottom));
            }
            else
            {
              bottomPath.AddChild(builder.BuildBottomRightCorner(outer, radius, radius));
            }
            ApplyRotation(rotation, bottomPath);
            target.AddChild(bottomPath);
            break;
          case 3:
            StrokeStyle5 leftStroke = new StrokeStyle5(color, border.LookupFloatValue());
            ApplyLineStyle(leftStroke, border.LookupCfqValue());
            GraphicsPath2 leftPath = new GraphicsPath2(leftStroke);
            if (radius.IsEmpty)
            {
              ClosedPath leftLine = new ClosedPath();
              leftPath.AddChild(leftLine);
              leftLine.AddLine(new PointF(outer.Left, outer.Bottom), new PointF(outer.Left, outer.Top));
            }
            else
            {
              leftPath.AddChild(builder.BuildBottomLeftCorner(outer, radius, radius));
            }
            ApplyRotation(rotation, leftPath);
            target.AddChild(leftPath);
            break;
        }
      }
    }
  }

  /// <summary>
  /// Styles other than the five listed leave the stroke's dash style unchanged.
  /// </summary>
  private static void ApplyLineStyle(StrokeStyle5 stroke, EnumNameParser.LineStyle style)
  {
    switch (style)
    {
      case EnumNameParser.LineStyle.DashDot:
        stroke.DashStyle(DashStyle.DashDot);
        break;
      case EnumNameParser.LineStyle.DashDotDot:
        stroke.DashStyle(DashStyle.DashDotDot);
        break;
      case EnumNameParser.LineStyle.Dashed:
        stroke.DashStyle(DashStyle.Dash);
        break;
      case EnumNameParser.LineStyle.Dotted:
        stroke.DashStyle(DashStyle.Dot);
        break;
      case EnumNameParser.LineStyle.Solid:
        stroke.DashStyle(DashStyle.Solid);
        break;
    }
  }

  private static void ApplyRotation(float angle, GraphicsPath2 path)
  {
    // An angle of exactly zero leaves the path's matrix untouched; otherwise a new
    // TransformMatrix4 replaces it before the rotation is applied.
    if (angle.Equals(0f))
      return;
    path.SetMatrix(new TransformMatrix4());
    path.GetTree().Rotate(angle);
  }

  internal void Draw(StyledElement3 target, PointF location, SizeF size, float rotation, ColorMode2 mode, bool skipBorders)
  {
    // The side is an integer item, looked up by a decoded key and cast to PageSide.
    DrawDecoration(this, (EnumNameParser.PageSide)FindItem(StringDecoder2.GetString(1580918180)).GetIntValue(), target, location, size, rotation, mode, skipBorders);
  }

  /// <summary>
  /// Builds corner outlines from the static tables; for each row, segmentTypes gives 0 to move, 1
  /// for a line and 3 for a cubic curve.
  /// </summary>
  private sealed class PathBuilder
  {
    private int[] segmentTypes;
    private static double[][] topLeftSegments;
    private static double[][] topRightSegments;
    private static double[][] bottomRightSegments;
    private static double[][] bottomLeftSegments;
    private static double curveOffset = 0.5 - 0.6666666666666666 * (Math.Sqrt(2d) - 1d);

    internal ClosedPath BuildTopLeftCorner(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
      return BuildPath(topLeftSegments, bounds, startRadius, endRadius);
    }

    internal ClosedPath BuildTopRightCorner(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
      return BuildPath(topRightSegments, bounds, startRadius, endRadius);
    }

    internal ClosedPath BuildBottomRightCorner(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
      return BuildPath(bottomRightSegments, bounds, startRadius, endRadius);
    }

    internal ClosedPath BuildBottomLeftCorner(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
      return BuildPath(bottomLeftSegments, bounds, startRadius, endRadius);
    }

    private ClosedPath BuildPath(double[][] segments, RectangleF bounds, PointF startRadius, PointF endRadius)
    {
      PointF current = PointF.Empty;
      ClosedPath path = new ClosedPath();
      for (int segmentIndex = 0; segmentIndex < segments.Length; segmentIndex++)
      {
        float[] coordinates = new float[6];
        int position = 0;
        double[] segment = segments[segmentIndex];
        // Rows 0 and 1 use startRadius and later rows use endRadius, each clamped to the bounds'
        // width or height, so a radius of 120 in a box 100 wide scales as 100.
        float radiusX = Math.Min(bounds.Width, segmentIndex <= 1 ? startRadius.X : endRadius.X);
        float radiusY = Math.Min(bounds.Height, segmentIndex <= 1 ? startRadius.Y : endRadius.Y);
        // Each group of four numbers gives one point: a fraction of the width, a multiple of
        // radius X, a fraction of the height and a multiple of radius Y. For X 10, width 100 and
        // radius X 8, the group 1, -1, 0, 0 gives x 102.
        for (int valueIndex = 0; valueIndex < segment.Length; valueIndex += 4)
        {
          coordinates[position++] = (float)(bounds.X + segment[valueIndex] * bounds.Width + segment[valueIndex + 1] * radiusX);
          coordinates[position++] = (float)(bounds.Y + segment[valueIndex + 2] * bounds.Height + segment[valueIndex + 3] * radiusY);
        }

        // Type codes other than 0, 1 and 3 add nothing and leave the current point as it was.
        switch (segmentTypes[segmentIndex])
        {
          case 0:
            current = new PointF(coordinates[0], coordinates[1]);
            break;
          case 1:
            PointF lineEnd = new PointF(coordinates[0], coordinates[1]);
            path.AddLine(current, lineEnd);
            current = lineEnd;
            break;
          case 3:
            // The curve starts at the current point, uses the first two points as controls and
            // ends at the third, which becomes the new current point.
            PointF curveEnd = new PointF(coordinates[4], coordinates[5]);
            PathShape3 curve = new PathShape3(current, new PointF(coordinates[0], coordinates[1]), new PointF(coordinates[2], coordinates[3]), curveEnd);
            current = curveEnd;
            path.AddChild(curve);
            break;
        }
      }
      return path;
    }
  }
}
