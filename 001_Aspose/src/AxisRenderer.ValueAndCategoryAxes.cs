/*
 * Lays out and draws the tick labels, tick marks and axis lines of a chart's category, date and
 * value axes. MeasureLabelBounds runs the same placement arithmetic as the drawing methods but
 * only collects label rectangles, returning their union. DrawAxisLine draws category axes and
 * hands date axes to DrawCategoryLabels. DrawValueLabels draws the vertical value axis with its
 * own tick and step-mark helpers. The category and date paths shift the axis by the offset where
 * the value axis crosses it, split the axis segment into equal slots, and place each label beside
 * a slot midpoint or tick on the side chosen by zss(). The drawing methods call bsjx before their
 * loop and store each label's text in axis.bshl.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisRenderer
{
  /// <summary>
  /// Returns the union of the rectangles that category or date labels would occupy, computed like
  /// the drawing methods but without drawing; the union stays Rectangle.Empty when no label is
  /// placed.
  /// </summary>
  internal static Rectangle MeasureLabelBounds(RenderContext context, SheetComponentSet axis, int count, bool vertical)
  {
    // Works on a copy of bshk; the copy's count drives the loop and, for the secondary points, the
    // number of divisions.
    ArrayList labels = (ArrayList) axis.bshk.Clone();
    ChartContext2 chart = axis.GetContainer();
    chart.bldp();
    bool usePrimaryPoints = true;
    PointF[] points;
    // A bskj() of zero selects the adki points and the count-based division rules below; any other
    // value selects adkj and divides by the number of labels.
    if ((int) axis.bskj() == 0)
    {
      points = AxisGeometry.adki(chart);
    }
    else
    {
      points = AxisGeometry.adkj(chart);
      usePrimaryPoints = false;
    }
    bool isTimeScale = false;
    // Date axes on the primary points are reset through bsjv(false) and bsjs(1) before measuring,
    // so this method changes the axis as well as measuring it.
    if (usePrimaryPoints && axis.bskl() == AxisKind.TimeScale)
    {
      isTimeScale = true;
      axis.bsjv(false);
      axis.bsjs(1);
    }
    // The crossing comes from the bldl() axis: Left is read as the maximum, Top as the minimum and
    // Right as the crossing value.
    SheetComponentSet valueAxis = chart.bldl();
    double axisMax = valueAxis.Left();
    double axisMin = valueAxis.Top();
    double crossAt = valueAxis.Right();
    bool crossesAtMinimum = false;
    // Set when bsla equals bskm; it later stops labels from being placed above the axis in the
    // zss() < 0 case.
    if (valueAxis.bsla() == valueAxis.bskm())
      crossesAtMinimum = true;
    // With bskq set the distance is measured down from the maximum, otherwise up from the minimum.
    if (valueAxis.bskq())
      crossAt = axisMax - crossAt;
    else
      crossAt -= axisMin;
    // Converts the crossing distance to pixels over alqx(); for example max 100, min 0, crossing
    // 25 and alqx 200 give 25 / 100 * 200 = 50, truncated to int.
    int crossOffset = (int) (crossAt / (axisMax - axisMin) * chart.bldp().alqx());
    // Only labels placed next to the axis follow it to the crossing line; the points move up
    // because screen Y grows downward.
    if (axis.bslb() == LabelPosition.NextToAxis)
    {
      points[0].Y -= crossOffset;
      points[1].Y -= crossOffset;
    }
    chart.bldj();
    axis.GetSortState();
    chart.bldj().bqao();
    chart.bldj().bqaq();
    // The label style's GetScaleFactor2 serves as the gap between the axis line and each label.
    float labelGap = axis.GetSortState().GetScaleFactor2();
    // With crossBetween, labels sit in the middle of slots, so n labels need n slots; otherwise
    // they sit on the n tick marks, which bound n - 1 slots.
    bool crossBetween = axis.bski() || chart.zsx();
    int divisions = 0;
    if (usePrimaryPoints)
    {
      if (isTimeScale)
      {
        // Date divisions come from the bldd() axis range rather than from count; in the tick-mark
        // case a zero span is raised to one.
        int maxDate = (int) chart.bldd().bskw();
        int minDate = (int) chart.bldd().bsla();
        AxisScale baseUnit = axis.bskk();
        if (crossBetween)
        {
          divisions = DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().ztr()) + 1;
        }
        else
        {
          divisions = DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().ztr());
          if (divisions == 0)
            divisions = 1;
        }
      }
      else if (crossBetween)
      {
        divisions = count;
      }
      else
      {
        // Example: five labels on tick marks give four slots; a single label gives zero, which is
        // raised to one.
        divisions = count - 1;
        if (divisions == 0)
          divisions = 1;
      }
    }
    else
    {
      divisions = labels.Count;
    }
    // Step per slot along the axis segment; either component may be negative, and its sign picks
    // the label side in the angled cases below.
    float stepX = (points[1].X - points[0].X) / divisions;
    float stepY = (points[1].Y - points[0].Y) / divisions;
    // Vertical measuring on the primary points ignores the segment's direction and spaces labels
    // evenly over alqx() along Y.
    if (usePrimaryPoints & vertical)
    {
      stepX = 0f;
      stepY = (float) (chart.bldp().alqx() / divisions);
    }
    // Angle of the axis from horizontal, between 0 and pi/2; a vertical segment is handled
    // separately so the slope never divides by zero.
    double angle = points[1].X == points[0].X ? Math.PI / 2.0 : Math.Atan((double) Math.Abs((points[0].Y - points[1].Y) / (points[1].X - points[0].X)));
    int degrees = DrawingUtils.RoundToInt(angle * 180.0 / Math.PI);
    bool nearlyHorizontal = false;
    // At or below HorizontalAngleThreshold degrees the axis counts as flat, and labels are
    // centered under each slot rather than set beside the line.
    if (degrees <= HorizontalAngleThreshold)
      nearlyHorizontal = true;
    ArrayList rects = new ArrayList();
    for (int index = 0; index < labels.Count; ++index)
    {
      // position drives the bslc() interval filter and is reversed when bskq() is set, while index
      // still drives the geometry, so reversal changes which slots carry labels but not the order
      // of slots on screen.
      int position = index;
      if (axis.bskq())
        position = labels.Count - 1 - index;
      // Only every bslc()-th position gets a label; with bslc() of 2, positions 0, 2, 4 and so on
      // are kept.
      if (axis.bslb() != LabelPosition.None && position % axis.bslc() == 0)
      {
        RectangleF rect = RectangleF.Empty;
        // A zss() of zero or more puts labels below the axis line. A negative value puts them
        // above, but only for NextToAxis labels on an axis that does not cross at the minimum;
        // otherwise the rectangle stays empty and is dropped.
        if (chart.zss() >= 0)
        {
          if (points[0].Y == points[1].Y)
          {
            // Centered on the slot midpoint: with p0.X 100, stepX 40, index 2 and width 30 the
            // left edge is 100 + 80 + 20 - 15 = 185.
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
            rect.Y = points[0].Y + labelGap;
            // On tick marks the label moves back half a slot; in the example it becomes 165,
            // centered on 180, which is the third tick.
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bsho;
            rect.Height = axis.bshp;
          }
          else
          {
            // On a slightly tilted axis the label follows the line's Y at the slot midpoint and
            // sits labelGap below it.
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y += labelGap;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            else
            {
              // Horizontal distance from the line to the label's near edge. The line leaves a band
              // half the label height tall after bshp / 2 / tan(angle) horizontally, and gap /
              // sin(angle) horizontally gives a perpendicular clearance of labelGap. At 90 degrees
              // the first term is near zero and the offset is just labelGap.
              float offset = (float) (axis.bshp / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              // The step signs give the line's direction on screen, and the label goes on the side
              // below it: left of a line running down-right or up-left, right of one running
              // down-left or up-right.
              if (stepX > 0f && stepY > 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
              else if (stepX < 0f && stepY > 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
              else if (stepX < 0f && stepY < 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
              else
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
              // Vertically the label is centered on the line's Y at the slot midpoint.
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshp / 2f;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            // As in the flat case, tick-mark placement pulls the label back half a slot, here
            // along both X and Y.
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        else if (chart.zss() < 0 && !crossesAtMinimum && axis.bslb() == LabelPosition.NextToAxis)
        {
          // Mirror of the below-axis case: the label's bottom edge sits labelGap above the axis.
          if (points[0].Y == points[1].Y)
          {
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
            rect.Y = points[0].Y - axis.bshp - labelGap;
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bsho;
            rect.Height = axis.bshp;
          }
          else
          {
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y -= labelGap;
              rect.Y -= axis.bshp;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            else
            {
              float offset = (float) (axis.bshp / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              // The sign tests are mirrored so that the label lands on the side above the line.
              if (stepX > 0f && stepY < 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
              else if (stepX < 0f && stepY < 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
              else if (stepX < 0f && stepY > 0f)
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
              else
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshp / 2f;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        // Rectangles that were never set, or that have no area, are left out of the union.
        if (!rect.IsEmpty && rect.Width > 0f && rect.Height > 0f)
          rects.Add((object) rect);
      }
    }
    // Union of all collected rectangles, with each edge truncated to int.
    Rectangle bounds = Rectangle.Empty;
    for (int index = 0; index < rects.Count; ++index)
    {
      RectangleF item = (RectangleF) rects[index];
      if (bounds.IsEmpty)
      {
        bounds = new Rectangle((int) item.X, (int) item.Y, (int) item.Width, (int) item.Height);
      }
      else
      {
        if (item.X < bounds.X)
        {
          // Moving the left edge outward also widens the rectangle, so the right edge stays where
          // it was.
          bounds.Width += (int) (bounds.X - item.X);
          bounds.X = (int) item.X;
        }
        if (item.Y < bounds.Y)
        {
          bounds.Height += (int) (bounds.Y - item.Y);
          bounds.Y = (int) item.Y;
        }
        if (item.Right > bounds.Right)
          bounds.Width += (int) (item.Right - bounds.Right);
        if (item.Bottom > bounds.Bottom)
          bounds.Height += (int) (item.Bottom - bounds.Bottom);
      }
    }
    return bounds;
  }

  /// <summary>
  /// Draws the vertical value axis line, its labels, tick marks and step marks, and records each
  /// label's text in bshl.
  /// </summary>
  internal static void DrawValueLabels(RenderContext context, SheetComponentSet axis)
  {
    // Nothing is drawn when bldk().aofg() is true.
    if (axis.GetContainer().bldk().aofg())
      return;
    ChartContext2 chart = axis.GetContainer();
    chart.ztj();
    DefaultShapeFormat plotArea = chart.bldp();
    PointF origin = AxisGeometry.adkk(chart);
    // The axis line runs from origin straight up by alqx(), the same length that scales every Y
    // below.
    LineDrawer.uof(context, origin.X, origin.Y, origin.X, origin.Y - plotArea.alqx(), (LineStyle) axis.GetStyles());
    StyleFontColor labelStyle = axis.GetSortState();
    // The number format and its linked flag come from the first item of the bzoj/bynd chain;
    // without one, formatCode is empty and linked is true.
    ChartBuilder source = chart.bldj().bzoj(0).azbe().bynd(0);
    string formatCode = source != null ? source.GetCaption() : string.Empty;
    bool linked = source != null ? source.GetShowCaption() : true;
    bool useSourceFormat = false;
    if (labelStyle.GetIsEnabled() && source != null)
      useSourceFormat = true;
    float labelX = 0.0f;
    TextAlignment horizontalAlignment = TextAlignment.Right;
    // When the axis lies right of alqy(), labels go on its right and are left-aligned; otherwise
    // they end left of it and are right-aligned. On either side they clear bsll() plus bsln().
    if (origin.X > chart.bldp().alqy())
    {
      horizontalAlignment = TextAlignment.Left;
      labelX = origin.X;
      labelX += axis.bsll();
      labelX += axis.bsln();
    }
    else
    {
      labelX = origin.X - axis.bsho;
      labelX -= axis.bsll();
      labelX -= axis.bsln();
    }
    ArrayList values = axis.bshk;
    // On a log axis (bskp) the range and major unit are converted to log10 to match the values in
    // bshk, which PowerOfTen turns back into real numbers for display.
    double maxValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
    double minValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
    double majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
    axis.bsjx(axis.bshk.Count);
    for (int index = 0; index < axis.bshk.Count; ++index)
    {
      double value = (double) axis.bshk[index];
      double labelValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
      bool skip;
      // A value is skipped, label and tick alike, when its distance to a neighbour differs from
      // the major unit by more than TickSkipRatio of that unit. From index 2 on, the neighbour is
      // the previous value; indexes 0 and 1 compare with the next one. Example: major unit 10 and
      // a gap of 10 give 0, so the value is kept.
      if (index - 1 > 0)
        skip = Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index - 1]))))) / majorUnit > TickSkipRatio;
      else
        skip = index + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index + 1]))))) / majorUnit > TickSkipRatio;
      if (skip)
        continue;
      // Fraction of the range times alqx(): min 0, max 100, alqx 200 and value 25 give 50.
      float y = (float) ((value - minValue) / (maxValue - minValue) * chart.bldp().alqx());
      // Normally Y grows upward from origin (300 - 50 = 250 in the example); with bskq() it is
      // measured down from the top instead, giving 300 - 200 + 50 = 150.
      if (!axis.bskq())
        y = origin.Y - y;
      else
        y = origin.Y - plotArea.alqx() + y;
      if (axis.bslb() != LabelPosition.None)
      {
        // bslk() divides the value by 100 and swaps in a StringTable format code. The swap
        // persists for later values, but formatCode is read only on the source-format path.
        if (axis.bslk())
        {
          labelValue /= 100.0;
          formatCode = StringTable.xjd(-301414678);
        }
        string text = string.Empty;
        // Non-log values are scaled by ten to the power of GetPivots().bwjp() before formatting.
        labelValue = axis.bskp() ? labelValue : labelValue * Math.Pow(10.0, axis.GetPivots().bwjp());
        Color color = labelStyle.GetFontColor();
        // The source's format code and linked flag decide both text and colour; otherwise the axis
        // formats the value and colour follows the style's GetDisplayText.
        if (useSourceFormat)
        {
          text = CellRenderer.FormatValue(axis.GetContainer().zuf(), (object) labelValue, formatCode, linked, chart.ztr());
          color = CellRenderer.GetColorForValue((object) labelValue, formatCode, color);
        }
        else
        {
          text = FormatAxisValue(axis, (object) labelValue);
          color = CellRenderer.GetColorForValue((object) labelValue, labelStyle.GetDisplayText(), color);
        }
        axis.bshl[index] = text;
        // The label box is bshp tall and centered on y.
        RectangleF labelRect = new RectangleF(labelX, y - axis.bshp / 2f, axis.bsho, axis.bshp);
        DrawAlignedStringFormatted(context, Rectangle.Round(labelRect), text, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), color, horizontalAlignment, TextAlignment.Center, StringFormat.GenericTypographic);
      }
      // Tick marks are drawn for every value that is not skipped, even when labels are hidden.
      DrawTickMarks(context, axis, origin.X, y);
    }
    // Step marks cover the whole axis, from its top to origin.Y.
    DrawGridLines(context, axis, origin.X, origin.Y - plotArea.alqx(), origin.Y);
  }

  /// <summary>
  /// Draws one tick of length bsll() at (x, y); its side follows bskt() and whether the axis lies
  /// right of alqy().
  /// </summary>
  private static void DrawTickMarks(RenderContext context, SheetComponentSet axis, float x, float y)
  {
    // Nothing is drawn without a tick type or when bgxr() of the line style is false.
    if (axis.bskt() == TickMarkType2.None || !axis.GetStyles().bgxr())
      return;
    ChartContext2 chart = axis.GetContainer();
    chart.bldp();
    bool drawRight = false;
    bool drawLeft = false;
    // Inside ticks point right for an axis at or left of alqy() and left for one past it; Outside
    // is the reverse, and Cross draws both.
    switch (axis.bskt())
    {
      case TickMarkType2.Inside:
        drawRight = true;
        if (x > chart.bldp().alqy())
        {
          drawRight = false;
          drawLeft = true;
        }
        break;
      case TickMarkType2.Outside:
        drawLeft = true;
        if (x > chart.bldp().alqy())
        {
          drawLeft = false;
          drawRight = true;
        }
        break;
      case TickMarkType2.Cross:
        drawRight = true;
        drawLeft = true;
        break;
    }
    if (drawRight)
      LineDrawer.uof(context, x, y, x + axis.bsll(), y, (LineStyle) axis.GetStyles());
    if (!drawLeft)
      return;
    LineDrawer.uof(context, x - axis.bsll(), y, x, y, (LineStyle) axis.GetStyles());
  }

  /// <summary>
  /// Draws short marks of length bslm() every bsky() units between top and bottom, with bskx()
  /// choosing the side as DrawTickMarks does.
  /// </summary>
  private static void DrawGridLines(RenderContext context, SheetComponentSet axis, float x, float top, float bottom)
  {
    if (axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
      return;
    ChartContext2 chart = axis.GetContainer();
    chart.bldp();
    bool drawRight = false;
    bool drawLeft = false;
    switch (axis.bskx())
    {
      case TickMarkType2.Inside:
        drawRight = true;
        if (x > chart.bldp().alqy())
        {
          drawRight = false;
          drawLeft = true;
        }
        break;
      case TickMarkType2.Outside:
        drawLeft = true;
        if (x > chart.bldp().alqy())
        {
          drawLeft = false;
          drawRight = true;
        }
        break;
      case TickMarkType2.Cross:
        drawRight = true;
        drawLeft = true;
        break;
    }
    // Pixels per bsky() unit: bsky 5 over a range of 0 to 100 and a height of 200 give 10.
    float step = (float) (axis.bsky() / (axis.bskw() - axis.bsla()) * (bottom - top));
    float start;
    // Without bskq() the marks start at bottom and move up; with it they start at top and move
    // down.
    if (!axis.bskq())
    {
      start = bottom;
      step = -step;
    }
    else
      start = top;
    float y = start;
    // The first mark is drawn before the range check; the loop ends once y leaves [top, bottom],
    // which gives 21 marks in the example.
    do
    {
      if (drawRight)
        LineDrawer.uof(context, x, y, x + axis.bslm(), y, (LineStyle) axis.GetStyles());
      if (drawLeft)
        LineDrawer.uof(context, x - axis.bslm(), y, x, y, (LineStyle) axis.GetStyles());
      y += step;
    }
    while (top <= y && y <= bottom);
  }

  /// <summary>
  /// Draws a category axis line and its labels, and passes a date axis to DrawCategoryLabels
  /// instead; an empty bounds rectangle returns at once.
  /// </summary>
  internal static void DrawAxisLine(RenderContext context, SheetComponentSet axis, int count, Rectangle bounds, bool isVertical)
  {
    if (DrawingUtils.IsEmptyRectangle(bounds))
      return;
    if (axis.bskl() == AxisKind.TimeScale)
    {
      DrawCategoryLabels(context, axis);
      return;
    }
    ChartContext2 chart = axis.GetContainer();
    chart.bldp();
    PointF[] points = AxisGeometry.adki(chart);
    SheetComponentSet valueAxis = chart.bldl();
    double axisMax = valueAxis.Left();
    double axisMin = valueAxis.Top();
    double crossAt = valueAxis.Right();
    bool crossesAtMinimum = false;
    if (valueAxis.bsla() == valueAxis.bskm())
      crossesAtMinimum = true;
    if (valueAxis.bskq())
      crossAt = axisMax - crossAt;
    else
      crossAt -= axisMin;
    int crossOffset = (int) (crossAt / (axisMax - axisMin) * chart.bldp().alqx());
    // A nonzero crossing offset draws the line at the crossing, and zss() >= 0 also draws it at
    // the base position, so both lines may appear.
    if (crossOffset != 0)
      LineDrawer.uof(context, points[0].X, points[0].Y - crossOffset, points[1].X, points[1].Y - crossOffset, (LineStyle) axis.GetStyles());
    if (chart.zss() >= 0)
      LineDrawer.uof(context, points[0].X, points[0].Y, points[1].X, points[1].Y, (LineStyle) axis.GetStyles());
    if (axis.bslb() == LabelPosition.NextToAxis)
    {
      points[0].Y -= crossOffset;
      points[1].Y -= crossOffset;
    }
    chart.bldj();
    StyleFontColor labelStyle = axis.GetSortState();
    // Category items supply per-label formats, and the groups feed the second row of labels drawn
    // at the end.
    ArrayList categoryItems = chart.bldj().bqao();
    ArrayList[] categoryGroups = chart.bldj().bqaq();
    float labelGap = axis.GetSortState().GetScaleFactor2();
    bool crossBetween = axis.bski() || chart.zsx();
    int divisions;
    if (crossBetween)
    {
      divisions = count;
    }
    else
    {
      divisions = count - 1;
      if (divisions == 0)
        divisions = 1;
    }
    double angle = points[1].X == points[0].X ? Math.PI / 2.0 : Math.Atan((double) Math.Abs((points[0].Y - points[1].Y) / (points[1].X - points[0].X)));
    int degrees = DrawingUtils.RoundToInt(angle * 180.0 / Math.PI);
    bool nearlyHorizontal = false;
    if (degrees <= HorizontalAngleThreshold)
      nearlyHorizontal = true;
    float stepX = (points[1].X - points[0].X) / divisions;
    float stepY = (points[1].Y - points[0].Y) / divisions;
    TextAlignment horizontalAlignment = TextAlignment.Center;
    TextAlignment verticalAlignment = TextAlignment.Center;
    // bsjx(count) runs before the loop so that bshl can take one entry per index.
    axis.bsjx(count);
    for (int index = 0; index < count; ++index)
    {
      int position = index;
      if (axis.bskq())
        position = count - 1 - index;
      string text = string.Empty;
      Color color = labelStyle.GetFontColor();
      // Positions beyond bshk get empty text. With the style enabled and category items present,
      // the item at the same position supplies the format code and linked flag, which default to
      // empty and false past the end of the item list.
      if (position < axis.bshk.Count)
      {
        text = FormatAxisValue(axis, axis.bshk[position]);
        color = CellRenderer.GetColorForValue(axis.bshk[position], labelStyle.GetDisplayText(), color);
        if (labelStyle.GetIsEnabled() && categoryItems.Count > 0)
        {
          string formatCode = position < categoryItems.Count ? ((CategoryItem) categoryItems[position]).abdx() : string.Empty;
          bool linked = position < categoryItems.Count && ((CategoryItem) categoryItems[position]).abdw();
          text = CellRenderer.FormatValue(axis.GetContainer().zuf(), axis.bshk[position], formatCode, linked, chart.ztr());
          color = CellRenderer.GetColorForValue(axis.bshk[position], formatCode, color);
        }
      }
      // The text is stored even for labels that the interval filter below leaves undrawn.
      axis.bshl[index] = text;
      if (axis.bslb() != LabelPosition.None && position % axis.bslc() == 0)
      {
        RectangleF rect = RectangleF.Empty;
        // Alignment is reset for each label because the branches below change it.
        horizontalAlignment = TextAlignment.Center;
        verticalAlignment = TextAlignment.Center;
        if (chart.zss() >= 0)
        {
          if (points[0].Y == points[1].Y)
          {
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bshr / 2f;
            rect.Y = points[0].Y + labelGap;
            // Top alignment makes the text hang from the rectangle's top, just below the axis.
            verticalAlignment = TextAlignment.Top;
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bshr;
            rect.Height = axis.bshq;
          }
          else
          {
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bshr / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y += labelGap;
              verticalAlignment = TextAlignment.Top;
              rect.Width = axis.bshr;
              rect.Height = axis.bshq;
            }
            else
            {
              // Same clearance as in MeasureLabelBounds, using this path's label height bshq.
              float offset = (float) (axis.bshq / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              if (stepX > 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bshr;
                // Right alignment keeps the text against the line when the label is left of it;
                // left alignment is used when the label is right of it.
                horizontalAlignment = TextAlignment.Right;
              }
              else if (stepX < 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              else if (stepX < 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bshr;
                horizontalAlignment = TextAlignment.Right;
              }
              else
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshq / 2f;
              rect.Width = axis.bshr;
              rect.Height = axis.bshq;
            }
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        else if (chart.zss() < 0 && !crossesAtMinimum && axis.bslb() == LabelPosition.NextToAxis)
        {
          // Mirror of the below-axis case, with the box's bottom edge labelGap above the line.
          if (points[0].Y == points[1].Y)
          {
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bshr / 2f;
            rect.Y = points[0].Y - axis.bshq - labelGap;
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bshr;
            rect.Height = axis.bshq;
          }
          else
          {
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bshr / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y -= labelGap;
              rect.Y -= axis.bshq;
              // Above a tilted line the text sits at the bottom of its box, against the line; the
              // flat case above keeps center alignment.
              verticalAlignment = TextAlignment.Bottom;
              rect.Width = axis.bshr;
              rect.Height = axis.bshq;
            }
            else
            {
              float offset = (float) (axis.bshq / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              if (stepX > 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bshr;
                horizontalAlignment = TextAlignment.Right;
              }
              else if (stepX < 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              else if (stepX < 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bshr;
                horizontalAlignment = TextAlignment.Right;
              }
              else
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshq / 2f;
              rect.Width = axis.bshr;
              rect.Height = axis.bshq;
            }
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        if (!rect.IsEmpty && rect.Width > 0f && rect.Height > 0f)
          DrawAlignedString(context, Rectangle.Round(rect), text, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), color, horizontalAlignment, verticalAlignment);
      }
    }
    // Tick marks are drawn after all labels, using the same crossing offset and count.
    DrawAngledTicks(context, axis, crossOffset, count);
    chart.bldl().bskq();
    float axisY = points[0].Y;
    verticalAlignment = TextAlignment.Top;
    // A second row of group labels is drawn only when group data and category items exist and
    // labels are shown, and only for a horizontal axis.
    if (categoryGroups != null && categoryGroups.Length != 0 && categoryItems.Count > 0 && axis.bslb() != LabelPosition.None)
    {
      CategoryItem firstItem = (CategoryItem) categoryGroups[0][0];
      string firstText = CellRenderer.FormatValue(axis.GetContainer().zuf(), firstItem.abdv(), firstItem.abdx(), firstItem.abdw(), chart.ztr());
      TextMeasurer2.MeasureText(axis.GetContainer().xdv(), firstText, 0, labelStyle.GetDrawingFont(), RectangleHelper.vcb(bounds.Size), TextAlignment.Center, TextAlignment.Center, chart.xdy());
      float groupX;
      // Groups start at the axis's first point, or at its other end when the axis is reversed.
      if (!axis.bskq())
        groupX = points[0].X;
      else
        groupX = points[1].X;
      // The group row sits below the labels: with axisY 300, gap 4, two groups and bshp 12 it lies
      // at 300 + 12 + 12 = 324.
      float groupY = axisY + labelGap * (categoryGroups.Length + 1) + axis.bshp;
      float groupTop = axisY;
      bool isVerticalGroup = false;
      if (points[0].Y == points[1].Y)
        DrawBarGroups(context, categoryGroups, groupX, groupY, labelGap, isVerticalGroup, axis, stepX, labelStyle, verticalAlignment, groupTop, bounds, isVertical);
    }
  }

  /// <summary>
  /// Draws a date axis with the same line and label layout as DrawAxisLine, but takes its slots
  /// from the date span and matches labels to category items by value.
  /// </summary>
  private static void DrawCategoryLabels(RenderContext context, SheetComponentSet axis)
  {
    ChartContext2 chart = axis.GetContainer();
    chart.bldp();
    PointF[] points = AxisGeometry.adki(chart);
    bool crossesAtMinimum = false;
    if (chart.bldl().bsla() == chart.bldl().bskm())
      crossesAtMinimum = true;
    // The crossing distance uses the bldl() axis's bskw, bskm and bsla: with bskq it is bskw -
    // bskm, otherwise bskm - bsla, taken over the range bskw - bsla.
    double crossAt;
    if (chart.bldl().bskq())
      crossAt = chart.bldl().bskw() - chart.bldl().bskm();
    else
      crossAt = chart.bldl().bskm() - chart.bldl().bsla();
    int crossOffset = (int) (crossAt / (chart.bldl().bskw() - chart.bldl().bsla()) * chart.bldp().alqx());
    if (crossOffset != 0)
      LineDrawer.uof(context, points[0].X, points[0].Y - crossOffset, points[1].X, points[1].Y - crossOffset, (LineStyle) axis.GetStyles());
    if (chart.zss() >= 0)
      LineDrawer.uof(context, points[0].X, points[0].Y, points[1].X, points[1].Y, (LineStyle) axis.GetStyles());
    if (axis.bslb() == LabelPosition.NextToAxis)
    {
      points[0].Y -= crossOffset;
      points[1].Y -= crossOffset;
    }
    chart.bldj();
    StyleFontColor labelStyle = axis.GetSortState();
    ArrayList categoryItems = chart.bldj().bqao();
    float labelGap = axis.GetSortState().GetScaleFactor2();
    double angle = points[1].X == points[0].X ? Math.PI / 2.0 : Math.Atan((double) Math.Abs((points[0].Y - points[1].Y) / (points[1].X - points[0].X)));
    int degrees = DrawingUtils.RoundToInt(180.0 * angle / Math.PI);
    bool nearlyHorizontal = false;
    if (degrees <= HorizontalAngleThreshold)
      nearlyHorizontal = true;
    // The dates are truncated to int, and DateDifference counts the base units between them.
    int maxDate = (int) axis.bskw();
    int minDate = (int) axis.bsla();
    AxisScale baseUnit = axis.bskk();
    bool crossBetween = axis.bski() || chart.zsx();
    int divisions;
    if (crossBetween)
    {
      // Example: a span of 3 base units gives 4 slots when labels sit in slots and 3 when they sit
      // on ticks.
      divisions = DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().ztr()) + 1;
    }
    else
    {
      divisions = DateDifference(baseUnit, maxDate, minDate, axis.GetContainer().ztr());
      if (divisions == 0)
        divisions = 1;
    }
    float stepX = (points[1].X - points[0].X) / divisions;
    float stepY = (points[1].Y - points[0].Y) / divisions;
    ArrayList values = axis.bshk;
    TextAlignment horizontalAlignment = TextAlignment.Center;
    TextAlignment verticalAlignment = TextAlignment.Center;
    axis.bsjx(values.Count);
    for (int index = 0; index < values.Count; ++index)
    {
      int position = index;
      if (axis.bskq())
        position = values.Count - 1 - index;
      object value = axis.bshk[position];
      Color color = labelStyle.GetFontColor();
      string text = FormatAxisValue(axis, value);
      color = CellRenderer.GetColorForValue(value, labelStyle.GetDisplayText(), color);
      // With the style enabled and bqag set, the first category item whose abdv() converts to an
      // index equal to the value supplies the format; with no match the axis format stays.
      if (labelStyle.GetIsEnabled() && chart.bldj().bqag)
      {
        foreach (CategoryItem item in categoryItems)
        {
          int itemIndex;
          if (ChartAxisLayout.TryConvertToIndex(item.abdv(), chart.ztr(), out itemIndex) && itemIndex == Convert.ToInt32(value))
          {
            string formatCode = item.abdx();
            bool linked = item.abdw();
            text = CellRenderer.FormatValue(axis.GetContainer().zuf(), value, formatCode, linked, chart.ztr());
            color = CellRenderer.GetColorForValue(value, formatCode, color);
            break;
          }
        }
      }
      axis.bshl[index] = text;
      // Unlike DrawAxisLine, no bslc() interval filter applies, so every value gets a label
      // whenever labels are shown.
      if (axis.bslb() != LabelPosition.None)
      {
        RectangleF rect = RectangleF.Empty;
        horizontalAlignment = TextAlignment.Center;
        verticalAlignment = TextAlignment.Center;
        if (chart.zss() >= 0)
        {
          if (points[0].Y == points[1].Y)
          {
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
            rect.Y = points[0].Y + labelGap;
            verticalAlignment = TextAlignment.Top;
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bsho;
            rect.Height = axis.bshp;
          }
          else
          {
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y += labelGap;
              verticalAlignment = TextAlignment.Top;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            else
            {
              float offset = (float) (axis.bshp / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              if (stepX > 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
                horizontalAlignment = TextAlignment.Right;
              }
              else if (stepX < 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              else if (stepX < 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
                horizontalAlignment = TextAlignment.Right;
              }
              else
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshp / 2f;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        else if (chart.zss() < 0 && !crossesAtMinimum && axis.bslb() == LabelPosition.NextToAxis)
        {
          if (points[0].Y == points[1].Y)
          {
            rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
            rect.Y = points[0].Y - axis.bshp - labelGap;
            if (!crossBetween)
              rect.X -= stepX / 2f;
            rect.Width = axis.bsho;
            rect.Height = axis.bshp;
          }
          else
          {
            if (nearlyHorizontal)
            {
              rect.X = points[0].X + index * stepX + stepX / 2f - axis.bsho / 2f;
              rect.Y = points[0].Y + index * stepY + stepY / 2f;
              rect.Y -= labelGap;
              rect.Y -= axis.bshp;
              verticalAlignment = TextAlignment.Bottom;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            else
            {
              float offset = (float) (axis.bshp / 2f / Math.Tan(angle) + labelGap / Math.Sin(angle));
              if (stepX > 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
                horizontalAlignment = TextAlignment.Right;
              }
              else if (stepX < 0f && stepY < 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              else if (stepX < 0f && stepY > 0f)
              {
                rect.X = points[0].X + index * stepX + stepX / 2f - offset - axis.bsho;
                horizontalAlignment = TextAlignment.Right;
              }
              else
              {
                rect.X = points[0].X + index * stepX + stepX / 2f + offset;
                horizontalAlignment = TextAlignment.Left;
              }
              rect.Y = points[0].Y + index * stepY + stepY / 2f - axis.bshp / 2f;
              rect.Width = axis.bsho;
              rect.Height = axis.bshp;
            }
            if (!crossBetween)
            {
              rect.X -= stepX / 2f;
              rect.Y -= stepY / 2f;
            }
          }
        }
        if (!rect.IsEmpty && rect.Width > 0f && rect.Height > 0f)
          DrawAlignedString(context, Rectangle.Round(rect), text, labelStyle.GetRotationAngle(), labelStyle.GetDrawingFont(), color, horizontalAlignment, verticalAlignment);
      }
    }
    // Ticks are drawn after all labels, shifted by the crossing offset.
    DrawOffsetTicks(context, axis, crossOffset);
  }
}
