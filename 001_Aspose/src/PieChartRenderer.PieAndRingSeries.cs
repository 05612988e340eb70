/*
 * Lays out and draws two kinds of circular charts and records where their data labels go.
 * DrawPieSeries2 splits one series between a main pie and a stacked secondary bar using one of
 * several split rules. It draws the pie with an extra aggregate slice that stands for all bar
 * points, stacks the bar to its right and adds connector lines, then places each label and appends
 * an object[5] record per label to map_rect. AdjustLabelClusters builds one ring per series from
 * the inside out, fills the rings and passes label placement to PositionPieLabels. It then spreads
 * crowded outside labels on the outermost ring and appends label and leader-line records to
 * chartMap and map_value. Both methods save the graphics state with anti-aliasing switched on for
 * drawing and restore it before the label work.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// 画饼形图
/// </summary>
internal partial struct PieChartRenderer
{
  /// <summary>
  /// 绘制一张复合饼图：饼形图加第二绘图区的条形图
  /// </summary>
  private static void DrawPieSeries2(RenderContext g, ChartTitle o, Rectangle rectangle0, ChartSeriesNode config, ArrayList map_rect, ArrayList value_rect)
  {
    // The horizontal layout comes from three values of o. GetLeft is treated as the pie's half
    // width, GetTop as the bar column's width and half its height, and GetOrder as the gap between
    // pie and bar. Whatever width remains, freeWidth, is split evenly into left and right margins.
    int chartPointWidth = o.GetLeft();
    int space = o.GetTop();
    int gapWidth = o.GetOrder();
    ChartElement3 otherPoint = config.GetChart();
    // Example: width 400, chartPointWidth 100, gapWidth 50 and space 60 give freeWidth 90. centerX
    // is then X+145 and the pie box ends at X+245. After the 50 gap, barLeft is X+295, the bar
    // ends at X+355 and 45 is left on the right. A negative freeWidth pushes the pie and the bar
    // past the rectangle's edges.
    int freeWidth = rectangle0.Width - (2 * chartPointWidth + gapWidth + space);
    int centerX = rectangle0.X + freeWidth / 2 + chartPointWidth; //饼形图中心的x坐标
    int centerY = rectangle0.Y + rectangle0.Height / 2; //饼形图中心的y坐标
    int barLeft = rectangle0.Right - freeWidth / 2 - space; //条形图左边的x坐标
    int barCenterY = centerY;
    int styleFlag = config.GetStyleFlag();
    DataPointCollection columnDataArray = config.GetSeriesCollection(); //饼形图列数据集合
    int colCount = columnDataArray.Count;
    ValueList colValueDoubleArray = new ValueList(16); //饼形图列数值
    ValueList colValueDoubleArray2 = new ValueList(16); //条形图列数值
    ArrayList columnArray = new ArrayList(); //饼形图数据点集合
    ArrayList columnArray2 = new ArrayList(); //条形图数据点集合
    double pieTotal = 0d;
    double barTotal = 0d;
    // lableBig is the sum of absolute values over every point, in pie and bar alike; the Percent
    // split and every label share below divide by it.
    double lableBig = 0d;
    for (int col = 0; col < colCount; col++)
    {
      lableBig += Math.Abs(columnDataArray[col].GetMargin());
    }
    // Each split branch sends a point either to the pie lists (columnArray, colValueDoubleArray,
    // pieTotal) or to the bar lists, storing absolute values; bar points also get AutoSize set.
    // The Percent and Value comparisons use the signed value, so a negative point fails any
    // non-negative threshold and goes to the bar.
    if (config.GetSplitType() == LabelMode.Custom)
    {
      for (int col = 0; col < colCount; col++)
      {
        // Custom mode: a point goes to the bar when its index is in the split index list. The scan
        // breaks on the first match, so index0 stays below Length; reaching Length means there was
        // no match and the point goes to the pie. A null or empty list sends every point to the
        // pie, and duplicate entries have no extra effect.
        int index0 = 0;
        while (config.GetSplitIndices() != null && index0 < config.GetSplitIndices().Length)
        {
          if (col == config.GetSplitIndices()[index0])
          {
            columnDataArray.GetPoint(col).AutoSize = true;
            columnArray2.Add(columnDataArray[col]);
            colValueDoubleArray2.Add(Math.Abs(columnDataArray[col].GetMargin()));
            barTotal += Math.Abs(columnDataArray[col].GetMargin());
            break;
          }
          index0++;
        }
        if (config.GetSplitIndices() == null || config.GetSplitIndices().Length == 0 || index0 == config.GetSplitIndices().Length)
        {
          columnArray.Add(columnDataArray[col]);
          colValueDoubleArray.Add(Math.Abs(columnDataArray[col].GetMargin()));
          pieTotal += Math.Abs(columnDataArray[col].GetMargin());
        }
      }
    }
    else if (config.GetSplitType() == LabelMode.Percent)
    {
      for (int col = 0; col < colCount; col++)
      {
        // Percent mode compares the point's share of lableBig, in percent, with the split value;
        // shares at or above it stay in the pie. Example: values 50, 30, 15 and 5 with split value
        // 10 keep 50, 30 and 15 in the pie and move 5 to the bar.
        if (columnDataArray[col].GetMargin() / lableBig * 100d >= config.GetSplitValue())
        {
          columnArray.Add(columnDataArray[col]);
          colValueDoubleArray.Add(Math.Abs(columnDataArray[col].GetMargin()));
          pieTotal += Math.Abs(columnDataArray[col].GetMargin());
        }
        else
        {
          columnDataArray.GetPoint(col).AutoSize = true;
          columnArray2.Add(columnDataArray[col]);
          colValueDoubleArray2.Add(Math.Abs(columnDataArray[col].GetMargin()));
          barTotal += Math.Abs(columnDataArray[col].GetMargin());
        }
      }
    }
    else if (config.GetSplitType() == LabelMode.Value)
    {
      for (int day = 0; day < colCount; day++)
      {
        // Value mode keeps points whose raw value reaches the split value in the pie and moves
        // smaller ones to the bar.
        if (columnDataArray[day].GetMargin() >= config.GetSplitValue())
        {
          columnArray.Add(columnDataArray[day]);
          colValueDoubleArray.Add(Math.Abs(columnDataArray[day].GetMargin()));
          pieTotal += Math.Abs(columnDataArray[day].GetMargin());
        }
        else
        {
          columnDataArray.GetPoint(day).AutoSize = true;
          columnArray2.Add(columnDataArray[day]);
          colValueDoubleArray2.Add(Math.Abs(columnDataArray[day].GetMargin()));
          barTotal += Math.Abs(columnDataArray[day].GetMargin());
        }
      }
    }
    else
    {
      // Position mode moves the last splitValue points, truncated to an int and clamped to
      // colCount, to the bar; any other split type moves the last third, rounded up. Example: 7
      // points give ceiling(7/3f)=3, so points 0 to 3 stay in the pie and points 4 to 6 go to the
      // bar. The float divisor keeps the division from truncating before the rounding.
      int specifiedAmountOfData;
      if (config.GetSplitType() == LabelMode.Position)
      {
        specifiedAmountOfData = (int)config.GetSplitValue();
        if (specifiedAmountOfData > colCount)
        {
          specifiedAmountOfData = colCount;
        }
      }
      else
      {
        specifiedAmountOfData = DrawingUtils.CeilingToInt((double)(colCount / 3f));
      }
      for (int col = 0; col < colCount; col++)
      {
        if (col < colCount - specifiedAmountOfData)
        {
          columnArray.Add(columnDataArray[col]);
          colValueDoubleArray.Add(Math.Abs(columnDataArray[col].GetMargin()));
          pieTotal += Math.Abs(columnDataArray[col].GetMargin());
        }
        else
        {
          columnDataArray.GetPoint(col).AutoSize = true;
          columnArray2.Add(columnDataArray[col]);
          colValueDoubleArray2.Add(Math.Abs(columnDataArray[col].GetMargin()));
          barTotal += Math.Abs(columnDataArray[col].GetMargin());
        }
      }
    }
    // Slot 0 of the pie lists is reserved for otherPoint, the aggregate slice that stands for all
    // bar points. Its value is barTotal, which is also added to pieTotal. With an empty bar the
    // slot still exists with value 0, so the drawing loops skip it while the indices stay aligned
    // with columnArray.
    if (colValueDoubleArray2.GetCount() == 0)
    {
      colValueDoubleArray.Insert(0, 0d);
      columnArray.Insert(0, otherPoint);
    }
    else
    {
      colValueDoubleArray.Insert(0, barTotal);
      pieTotal += barTotal;
      columnArray.Insert(0, otherPoint);
    }

    GraphicsState smoothingState = g.Save();
    g.ApplySmoothing(SmoothingMode.AntiAlias, true);
    // The aggregate slice is centred on 0 degrees, the 3 o'clock direction that faces the bar.
    // Example: barTotal 30 and pieTotal 120 give a 90 degree slice from -45 to 45. A zero pieTotal
    // avoids dividing by zero, and a pie holding only slot 0 starts at 0.
    double start_angle = (pieTotal == 0d) ? 0d : -Math.Abs((double)colValueDoubleArray[0]) / pieTotal * 360d / 2d; //饼形图开始角度
    if (colValueDoubleArray.GetCount() == 1)
    {
      start_angle = 0d;
    }

    double sweep_angle;
    // The pie radius shrinks as the second plot size grows: chartPointWidth 100 with a second plot
    // size of 75 gives 100/1.75, about 57.1. rectangle2 is the square that bounds this circle
    // around the pie centre.
    double yInternalDiameter = (double)chartPointWidth / (double)(1f + config.GetSecondPlotSize() / 100f); //饼形图的半径
    RectangleF rectangle2 = new RectangleF((float)(centerX - yInternalDiameter), (float)(centerY - yInternalDiameter), (float)(2d * yInternalDiameter), (float)(2d * yInternalDiameter)); //饼形图的外接矩形
    // reverseAngle runs opposite to start_angle and is passed to AdjustLabelPosition for exploded
    // slices.
    double reverseAngle = -start_angle;
    // First pass: builds each non-zero slice's wedge as its outline shape and stores the slice's
    // bounds and its start and end angles on the point. The fill is done in the second pass, which
    // recomputes the same angles from scratch.
    for (int index = 0; index < colValueDoubleArray.GetCount(); index++) //循环饼形图中各个条目
    {
      if ((double)colValueDoubleArray[index] != 0d)
      {
        // The aggregate slice takes the last colour of a palette sized for colCount+1 entries, one
        // past the real points. With the stacked flag set it also gets a colour index, or has it
        // reset, depending on whether its line colour is automatic or default. In both cases it
        // gets a solid black fill foreground.
        if (index == 0 && otherPoint != null)
        {
          Color color = o.GetShapeRenderer().GetPalette().GetColors(o.GetSeriesCount(), colCount + 1)[colCount];
          otherPoint.GetLineFormat().SetColor(color);
          if (o.IsStackedFlag())
          {
            if (otherPoint.GetLineFormat().IsAutoColor() || otherPoint.GetLineFormat().IsDefaultColor())
            {
              otherPoint.GetLineFormat().SetColorIndex(colCount);
              ((LineStyle)otherPoint.GetFillFormat()).SetLayoutOption(ChartLayoutOption.Solid);
              otherPoint.GetFillFormat().SetForeColor(Color.Black);
            }
            else
            {
              otherPoint.GetLineFormat().ResetColorIndex();
              ((LineStyle)otherPoint.GetFillFormat()).SetLayoutOption(ChartLayoutOption.Solid);
              otherPoint.GetFillFormat().SetForeColor(Color.Black);
            }
          }
        }
        ChartElement3 erB = (ChartElement3)columnArray[index];

        sweep_angle = GetSweepAngle((double)colValueDoubleArray[index], pieTotal);
        // A zero sweep for a non-zero value is bumped to 0.001 degrees so that a wedge is still
        // built and the angles still advance.
        if (sweep_angle == 0d)
        {
          sweep_angle = 0.001;
        }

        PointF pointf = new PointF(centerX, centerY);
        GraphicsState explodeState = null;
        // For an exploded slice (custom height above zero), AdjustLabelPosition supplies the
        // centre point stored in the bounds. The state saved before the call is restored once the
        // path is built, so g is left as it was before this slice.
        if (erB.GetCustomHeight() > 0f)
        {
          explodeState = g.Save();
          pointf = AdjustLabelPosition(erB, rectangle2, start_angle, (float)sweep_angle, reverseAngle);
        }

        GraphicsPath graphicsPath_1 = new GraphicsPath();
        graphicsPath_1.AddPie(rectangle2.X, rectangle2.Y, rectangle2.Width, rectangle2.Height, (float)start_angle, (float)sweep_angle);
        erB.GetLineFormat().SetShape(graphicsPath_1);

        if (erB.GetCustomHeight() > 0f && explodeState != null)
        {
          g.RestoreState(explodeState);
        }

        // The bounds hold the slice centre plus the half width and half height of the pie box,
        // that is the radius, rather than a drawn rectangle. OffsetX and OffsetY hold the start
        // and end angles in screen degrees.
        erB.SetBounds(new RectangleF(pointf.X, pointf.Y, rectangle2.Width / 2f, rectangle2.Height / 2f));
        erB.SetOffsetX((float)start_angle); //饼形图开始角度
        erB.SetOffsetY((float)(start_angle + sweep_angle)); //饼形图终止角度
        start_angle += sweep_angle;
        reverseAngle -= sweep_angle;
      }
    }

    // The second pass restarts from the same angle as the first, so each fill matches the outline
    // recorded earlier.
    start_angle = (pieTotal == 0d) ? 0d : -Math.Abs((double)colValueDoubleArray[0]) / pieTotal * 360d / 2d;
    if (colValueDoubleArray.GetCount() == 1)
    {
      start_angle = 0d;
    }

    reverseAngle = -start_angle;
    for (int index = 0; index < colValueDoubleArray.GetCount(); index++)
    {
      if ((double)colValueDoubleArray[index] != 0d)
      {
        ChartElement3 erB3 = (ChartElement3)columnArray[index];
        sweep_angle = GetSweepAngle((double)colValueDoubleArray[index], pieTotal);
        if (sweep_angle == 0d)
        {
          sweep_angle = 0.001;
        }

        GraphicsState graphicsState = null;
        if (erB3.GetCustomHeight() > 0f)
        {
          graphicsState = g.Save();
          AdjustLabelPosition(erB3, rectangle2, start_angle, (float)sweep_angle, reverseAngle);
        }

        GraphicsPath graphicsPath = new GraphicsPath();
        // A slice covering the whole circle, such as the only non-zero value, is added as a plain
        // arc rather than a pie wedge, so the path has no radius edge.
        if (sweep_angle == 360d)
        {
          graphicsPath.AddArc(rectangle2, (float)start_angle, (float)sweep_angle);
        }
        else
        {
          graphicsPath.AddPie(rectangle2.X, rectangle2.Y, rectangle2.Width, rectangle2.Height, (float)start_angle, (float)sweep_angle);
        }
        erB3.GetFillFormat().FillShape(graphicsPath);

        if (erB3.GetCustomHeight() > 0f)
        {
          g.RestoreState(graphicsState);
        }

        start_angle += sweep_angle;
        reverseAngle -= sweep_angle;
      }
    }

    // The bar column is 2*space tall and centred on the pie's centre line; each bar point's height
    // is its share of barTotal. Example: space 60 with bar values 10 and 20 gives heights 40 and
    // 80. The first bar runs from barCenterY-60 to barCenterY-20 and the second from there down to
    // barCenterY+60.
    double clusterPointMax = barCenterY - space;
    for (int row = 0; row < colValueDoubleArray2.GetCount(); row++)
    {
      if ((double)colValueDoubleArray2[row] != 0d)
      {
        ChartElement3 erB4 = (ChartElement3)columnArray2[row];
        double barHeight = Math.Abs((double)colValueDoubleArray2[row]) / barTotal * 2d * space;
        RectangleF rectangle3 = new RectangleF(barLeft, (float)clusterPointMax, space, (float)barHeight);
        erB4.GetLineFormat().SetShape(rectangle3);
        erB4.GetFillFormat().FillShape(rectangle3);
        erB4.SetBounds(new RectangleF(rectangle3.X, rectangle3.Y, rectangle3.Width, rectangle3.Height));
        clusterPointMax += barHeight;
      }
    }

    // With no bar points, a dark grey placeholder of the full column size is filled and given a 3
    // pixel black border, so the secondary plot still shows.
    if (colValueDoubleArray2.GetCount() == 0)
    {
      RectangleF rectangle_5 = new RectangleF(barLeft, (float)clusterPointMax, space, 2f * space);
      using (Brush solidBrush = new SolidBrush(Color.FromArgb(64, 64, 64)))
      {
        g.FillRectangle(solidBrush, rectangle_5.X, rectangle_5.Y, rectangle_5.Width, rectangle_5.Height);
      }
      LinePen pen = new LinePen(Color.FromArgb(0, 0, 0), 3f);
      g.DrawRectangle(pen, rectangle_5.X, rectangle_5.Y, rectangle_5.Width, rectangle_5.Height);
      pen.Dispose();
    }

    // Connector lines run from the pie edge to the top and bottom corners of the bar's left side.
    // They are added only when series lines are enabled, the pie has a non-zero total and the bar
    // holds points.
    if (config.HasSeriesLines() && pieTotal != 0d && colValueDoubleArray2.GetCount() > 0)
    {
      PointF point_1 = new PointF(barLeft, barCenterY - space);
      PointF point_2 = new PointF(barLeft, barCenterY + space);
      // When the aggregate slice spans more than half the circle, the end points come from tangent
      // geometry instead of the slice edges. acos(r/d) is the angle of the tangent point seen from
      // the bar's mid-left point at distance d, and asin(space/d) tilts it toward each corner.
      // Otherwise the ends sit on the slice's two edges. Y is subtracted because screen y grows
      // downward.
      double angle;
      //根据饼形图中条形图条目所占的角度调整连接线在饼形图上的端点
      if (Math.Abs((double)colValueDoubleArray[0]) / pieTotal * 2d * Math.PI > Math.PI)
      {
        //条形图与饼形图中心的距离
        double hightOfLine = Math.Sqrt(Math.Pow((double)(barCenterY - centerY), 2d) + Math.Pow((double)(barLeft - centerX), 2d));
        // Because barCenterY equals centerY, the distance reduces to barLeft-centerX. Example: d
        // 150, r 50 and space 60 give acos(1/3), about 1.23, plus asin(0.4), about 0.41. The line
        // ends therefore sit about 94 degrees above and below the 3 o'clock direction.
        angle = Math.Acos(yInternalDiameter / hightOfLine) + Math.Asin(space / hightOfLine);
        PointF point_3 = new PointF((float)(centerX + yInternalDiameter * Math.Cos(angle)), (float)(centerY - yInternalDiameter * Math.Sin(angle)));
        PointF point_4 = new PointF((float)(centerX + yInternalDiameter * Math.Cos(-angle)), (float)(centerY - yInternalDiameter * Math.Sin(-angle)));
        // An exploded aggregate slice shifts both line ends right by its explode percentage of the
        // radius; the vertical positions are unchanged.
        if (otherPoint.GetCustomHeight() > 0f)
        {
          float centerOffset = (float)(yInternalDiameter * otherPoint.GetCustomHeight() / 100d);
          point_3.X += centerOffset;
          point_4.X += centerOffset;
        }
        config.GetSeriesLines().AddLine(point_3, point_1);
        config.GetSeriesLines().AddLine(point_4, point_2);
      }
      else
      {
        // Example: a 90 degree aggregate slice gives angle pi/4, so the lines start on the slice
        // edges 45 degrees above and below the 3 o'clock direction.
        angle = Math.Abs((double)colValueDoubleArray[0]) / pieTotal * Math.PI;
        PointF point_3 = new PointF((float)(centerX + yInternalDiameter * Math.Cos(angle)), (float)(centerY - yInternalDiameter * Math.Sin(angle)));
        PointF point_4 = new PointF((float)(centerX + yInternalDiameter * Math.Cos(-angle)), (float)(centerY - yInternalDiameter * Math.Sin(-angle)));
        if (otherPoint.GetCustomHeight() > 0f)
        {
          float centerOffset = (float)(yInternalDiameter * otherPoint.GetCustomHeight() / 100d);
          point_3.X += centerOffset;
          point_4.X += centerOffset;
        }
        config.GetSeriesLines().AddLine(point_3, point_1);
        config.GetSeriesLines().AddLine(point_4, point_2);
      }
    }

    // Labels are placed after smoothing is restored, and their angles run in the opposite sense to
    // the drawing. start_angle is now the aggregate slice's upper edge measured counter-clockwise
    // with y up, for example +45 for the slice drawn from -45 to 45. It decreases by each sweep.
    g.RestoreState(smoothingState);
    DataLabel3 gxQ2 = (DataLabel3)(object)config.GetDefaultLabel();
    SizeF sizeF;
    double clusterPointX;
    double clusterPointY;
    double distance;
    float number;
    start_angle = (pieTotal == 0d) ? 0d : Math.Abs((double)colValueDoubleArray[0]) / pieTotal * 180d;
    double labelReverseAngle = -start_angle;
    if (colValueDoubleArray.GetCount() == 1)
    {
      start_angle = 0d;
    }
    // Label pass over the pie: only points whose label is not hidden produce a record or advance
    // the angles.
    float chartHeight = ((ChartElement)o).Height;
    //计算饼形图内各个数据点标签的位置
    for (int index = 0; index < colValueDoubleArray.GetCount(); index++)
    {
      // Slot 0 is considered even when its value is zero, so the aggregate point can still get a
      // label record; its index is reported as -1 instead of its own.
      if ((double)colValueDoubleArray[index] != 0d || index == 0)
      {
        ChartElement3 erB3 = (ChartElement3)columnArray[index];
        if (!IsLabelHidden(erB3))
        {
          int index2 = erB3.GetIndex();
          if (index == 0)
          {
            index2 = -1;
          }
          double value2 = 0d;
          if (erB3 != null)
          {
            gxQ2 = erB3.GetLabel2();
            value2 = erB3.GetCustomHeight() / 100f;
          }
          // The label font's weight picks a factor of the chart width, 0.175 when bold and 0.2
          // otherwise. This factor is passed to MeasureLabel together with the point's share of
          // the grand total to get the label size.
          if (gxQ2.GetTextFrame().GetFont().IsBold())
          {
            number = ((ChartElement)o).Width * 0.175f;
          }
          else
          {
            number = ((ChartElement)o).Width * 0.2f;
          }

          double value3 = (lableBig == 0d) ? 0d : (double)colValueDoubleArray[index] / lableBig;
          sizeF = MeasureLabel(g, o.GetCanvas(), styleFlag, index2, value3, number, chartHeight, (double)colValueDoubleArray[0]);

          sweep_angle = (pieTotal == 0d) ? 0d : (double)colValueDoubleArray[index] / pieTotal * 360d;

          // The explode offset is the custom height fraction applied to chartPointWidth and is
          // added to every label distance along the mid angle.
          double explodeOffset = chartPointWidth * value2;

          // num51 is the slice's mid angle in degrees. Example: the 90 degree aggregate slice has
          // start 45 and mid 0; a following 60 degree slice starts at -45 and has mid -75. The
          // remainder keeps the result within (-360, 360), and num52 converts it to radians.
          double num51 = (start_angle - sweep_angle / 2d) % 360d;
          //角度转换为弧度
          double num52 = num51 * Math.PI / 180d;

          bool flag = false;
          LabelPosition2 position_ = gxQ2.GetPosition();
          clusterPointX = 0d;
          clusterPointY = 0d;
          // The loop repeats only when the best-fit search finds nothing; the retry uses
          // OutsideEnd, whose case always sets the flag, so there are at most two rounds. Center,
          // InsideEnd and OutsideEnd or Custom use a distance of half the radius, just inside the
          // edge or just outside it. The octant or near-vertical helper then adjusts the point by
          // the label size and angle. Coordinates here are relative to the centre, with y up.
          while (!flag)
          {
            switch (position_)
            {
              case LabelPosition2.Center: //饼形图内部
                distance = explodeOffset + yInternalDiameter * 0.5;
                clusterPointX = distance * Math.Cos(num52);
                clusterPointY = distance * Math.Sin(num52);
                // Subtracting half the width and adding half the height, while y is still up,
                // makes the point the box's top-left corner once y is flipped below.
                clusterPointX -= sizeF.Width / 2f;
                clusterPointY += sizeF.Height / 2f;
                flag = true;
                break;
              case LabelPosition2.InsideEnd: //饼形图内部
                distance = explodeOffset + yInternalDiameter * (1f - LabelOffsetFactor);
                clusterPointX = distance * Math.Cos(num52);
                clusterPointY = distance * Math.Sin(num52);
                ShiftAnchorByOctant(ref clusterPointX, ref clusterPointY, num51, sizeF);
                flag = true;
                break;
              case LabelPosition2.OutsideEnd: //饼形图外部
              case LabelPosition2.Custom:
                distance = explodeOffset + yInternalDiameter * (1f + LabelOffsetFactor);
                clusterPointX = distance * Math.Cos(num52);
                clusterPointY = distance * Math.Sin(num52);
                ShiftAnchorNearVertical(ref clusterPointX, ref clusterPointY, num51, sizeF);
                flag = true;
                break;
              default:
                distance = explodeOffset + yInternalDiameter * (1f - LabelOffsetFactor);
                clusterPointX = distance * Math.Cos(num52);
                clusterPointY = distance * Math.Sin(num52);
                ShiftAnchorByOctant(ref clusterPointX, ref clusterPointY, num51, sizeF);
                // Best fit starts from the inside-end spot. If that spot is rejected,
                // FindFreeLabelPosition searches for another, and an empty result switches this
                // label to OutsideEnd for the next round.
                RectangleF rect_ = new RectangleF((float)clusterPointX, (float)clusterPointY, sizeF.Width, sizeF.Height); //数据点标签的矩形范围
                // If the default position fits inside the slice, as judged by CollidesWithLabels, it
                // is kept as is. Otherwise a free position is searched for.
                if (CollidesWithLabels(g, (float)labelReverseAngle, (float)start_angle, (float)sweep_angle, (float)chartPointWidth, (float)explodeOffset, rect_, gxQ2))
                {
                  flag = true;
                }
                else
                {
                  PointF point_5 = FindFreeLabelPosition(g, (float)labelReverseAngle, (float)start_angle, (float)sweep_angle, (float)chartPointWidth, (float)explodeOffset, sizeF, gxQ2);
                  if (point_5.IsEmpty)
                  {
                    flag = false;
                    position_ = LabelPosition2.OutsideEnd; //改为放在饼形图外部
                  }
                  else
                  {
                    clusterPointX = point_5.X;
                    clusterPointY = point_5.Y;
                    flag = true;
                  }
                }
                break;
            }
          }
          // Converts from centre-relative, y-up coordinates to screen coordinates.
          clusterPointX = centerX + clusterPointX;
          clusterPointY = centerY - clusterPointY;
          //从饼形图中心向圆弧方向某一比较大的距离为终止点
          double num33 = (explodeOffset + yInternalDiameter * (1f + LabelGapFactor)) * Math.Cos(num52);
          // The leader anchor lies on the mid angle at the radius times 1 plus LabelGapFactor,
          // plus the explode offset, so it sits slightly beyond the pie edge in screen
          // coordinates.
          double num34 = (explodeOffset + yInternalDiameter * (1f + LabelGapFactor)) * Math.Sin(num52);
          num33 = centerX + num33;
          num34 = centerY - num34;
          gxQ2.LeaderAnchor = new PointF((float)num33, (float)num34);
          // For a Custom label, the computed box, rounded up to whole pixels, is handed to the
          // text frame. The location set by its Layout then replaces the computed one.
          if (gxQ2.GetPosition() == LabelPosition2.Custom)
          {
            gxQ2.GetTextFrame().Bounds = new Rectangle(DrawingUtils.CeilingToInt(clusterPointX), DrawingUtils.CeilingToInt(clusterPointY), DrawingUtils.CeilingToInt((double)sizeF.Width), DrawingUtils.CeilingToInt((double)sizeF.Height));
            gxQ2.GetTextFrame().Layout();
            clusterPointX = gxQ2.GetTextFrame().Location.X;
            clusterPointY = gxQ2.GetTextFrame().Location.Y;
          }

          RectangleF rectangleF1 = new RectangleF((float)clusterPointX, (float)clusterPointY, sizeF.Width, sizeF.Height);

          // Each map_rect entry is an object[5]: the style flag, the point index (-1 for the
          // aggregate), the share of the grand total, the label rectangle and the aggregate
          // slice's value.
          object[] objArray = new object[5];
          objArray[0] = styleFlag;
          objArray[1] = index2; //点的下标
          objArray[2] = value3; //点的比例
          objArray[3] = rectangleF1; //数据标签的位置
          objArray[4] = (double)colValueDoubleArray[0];
          map_rect.Add(objArray);
          // Moves clockwise to the next slice; labelReverseAngle moves the other way and is passed
          // to the collision and search helpers.
          start_angle -= sweep_angle;
          labelReverseAngle += sweep_angle;
        }
      }
    }
    //条形图数据项标签位置的计算
    clusterPointMax = barCenterY - space;
    // Bar labels repeat the stacking used to draw the bars, so num57 equals the matching bar's
    // height and clusterPointY starts at that bar's top.
    chartHeight = ((ChartElement)o).Height;
    gxQ2 = (DataLabel3)(object)config.GetDefaultLabel();
    for (int row = 0; row < colValueDoubleArray2.GetCount(); row++)
    {
      if ((double)colValueDoubleArray2[row] != 0d)
      {
        ChartElement3 erB5 = (ChartElement3)columnArray2[row];
        if (!IsLabelHidden(erB5))
        {
          int index1 = erB5.GetIndex();
          if (erB5 != null)
          {
            gxQ2 = erB5.GetLabel2();
          }
          if (gxQ2.GetTextFrame().GetFont().IsBold())
          {
            number = ((ChartElement)o).Width * 0.175f;
          }
          else
          {
            number = ((ChartElement)o).Width * 0.2f;
          }

          double num57 = Math.Abs((double)colValueDoubleArray2[row]) / barTotal * 2d * space;
          clusterPointX = barLeft;
          clusterPointY = clusterPointMax;
          clusterPointMax += num57;

          double value3 = (lableBig == 0d) ? 0d : (double)colValueDoubleArray2[row] / lableBig;
          sizeF = MeasureLabel(g, o.GetCanvas(), styleFlag, index1, value3, number, chartHeight, (double)colValueDoubleArray[0]);

          // Center centres the label in the bar both ways. InsideEnd centres it horizontally but
          // keeps it at the bar top. Every other position puts it one pixel right of the bar,
          // vertically centred. The leader anchor sits a gap to the left of the bar in the first
          // two cases and a gap to the right otherwise.
          switch (gxQ2.GetPosition())
          {
            case LabelPosition2.Center:
              gxQ2.LeaderAnchor = new PointF((float)(clusterPointX - space * LabelGapFactor), (float)(clusterPointY + (num57 - sizeF.Height) / 2d));
              clusterPointX += (space - sizeF.Width) / 2f;
              clusterPointY += (num57 - sizeF.Height) / 2d;
              break;
            case LabelPosition2.InsideEnd:
              gxQ2.LeaderAnchor = new PointF((float)(clusterPointX - space * LabelGapFactor), (float)(clusterPointY + (num57 - sizeF.Height) / 2d));
              clusterPointX += (space - sizeF.Width) / 2f;
              break;
            default:
              gxQ2.LeaderAnchor = new PointF((float)(clusterPointX + space * (1f + LabelGapFactor)), (float)(clusterPointY + (num57 - sizeF.Height) / 2d));
              clusterPointX = clusterPointX + space + 1d;
              clusterPointY += (num57 - sizeF.Height) / 2d;
              break;
          }

          // As with the pie labels, Custom labels take their final location from the text frame's
          // layout; Custom reaches this point through the default branch above.
          if (gxQ2.GetPosition() == LabelPosition2.Custom)
          {
            gxQ2.GetTextFrame().Bounds = new Rectangle(DrawingUtils.CeilingToInt(clusterPointX), DrawingUtils.CeilingToInt(clusterPointY), DrawingUtils.CeilingToInt((double)sizeF.Width), DrawingUtils.CeilingToInt((double)sizeF.Height));
            gxQ2.GetTextFrame().Layout();
            clusterPointX = gxQ2.GetTextFrame().Location.X;
            clusterPointY = gxQ2.GetTextFrame().Location.Y;
          }

          RectangleF rectangleF2 = new RectangleF((float)clusterPointX, (float)clusterPointY, sizeF.Width, sizeF.Height);
          // Same record layout as the pie labels; slot 4 still holds the aggregate slice's value.
          object[] objArray2 = new object[5];
          objArray2[0] = styleFlag;
          objArray2[1] = index1;
          objArray2[2] = value3;
          objArray2[3] = rectangleF2;
          objArray2[4] = (double)colValueDoubleArray[0];
          map_rect.Add(objArray2);
        }
      }
    }
  }

  /// <summary>
  /// 绘制同心圆环图的各层圆环，并排列数据标签及引导线
  /// </summary>
  private static void AdjustLabelClusters(RenderContext g, ChartTitle o, Rectangle rectangle0, IList seriesList, ArrayList chartMap, ArrayList map_value)
  {
    // The first slice angle and the value read through GetRotation both come from the first series
    // only and apply to every ring. The GetRotation value is used as the hole size, in percent of
    // the outer radius.
    ChartSeriesNode firstSeries = (ChartSeriesNode)seriesList[0];
    int firstSliceAngle = firstSeries.GetFirstSliceAngle();
    int holeSize = firstSeries.GetRotation();
    // The rings share the band between the hole and the outer edge equally. Example: a 200 wide
    // rectangle with hole size 50 gives outer radius 100 and hole radius 50; two series then make
    // rings 25 wide, from 50 to 75 and from 75 to 100. The radius comes from the width alone.
    double outerRadius = rectangle0.Width / 2d;
    double holeRadius = outerRadius * holeSize / 100d;
    double ringWidth = (outerRadius - holeRadius) / seriesList.Count; //每一层圆环的宽度
    double centerX = rectangle0.X + rectangle0.Width / 2d;
    double centerY = rectangle0.Y + rectangle0.Height / 2d;
    // rectangle1 starts as the hole's bounding square, shrunk from rectangle0 by outer minus hole
    // radius on every side. It grows by ringWidth after each series, so it bounds the current
    // ring's inner circle.
    RectangleF rectangle1 = new RectangleF(rectangle0.X, rectangle0.Y, rectangle0.Width, rectangle0.Height);
    rectangle1.X += (float)(outerRadius - holeRadius);
    rectangle1.Y += (float)(outerRadius - holeRadius);
    rectangle1.Width -= 2f * (float)(outerRadius - holeRadius);
    rectangle1.Height -= 2f * (float)(outerRadius - holeRadius);
    double innerRadius = holeRadius;
    ArrayList arrayList3 = new ArrayList();
    ArrayList arrayList2 = new ArrayList();
    GraphicsState graphicsState = g.Save();
    g.ApplySmoothing(SmoothingMode.AntiAlias, true);
    // Series are drawn from the innermost ring outward. Points and paths are collected in
    // arrayList3 and arrayList2 in the same order and filled only after every ring is built.
    for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++) //同心圆环系列循环
    {
      ChartSeriesNode series = (ChartSeriesNode)seriesList[seriesIndex];
      double seriesTotal = 0d;
      DataPointCollection dataInfoArray = series.GetSeriesCollection();
      for (int k = 0; k < dataInfoArray.Count; k++)
      {
        seriesTotal += Math.Abs(dataInfoArray[k].GetMargin());
      }
      // Subtracting 90 turns a first slice angle measured from 12 o'clock into the screen-angle
      // system, which starts at 3 o'clock and runs clockwise. GetSweepAngle receives the signed
      // value but the absolute total. A zero sweep becomes 0.001 degrees so a path is still built.
      double start_angle = firstSliceAngle - 90f;
      double sweep_angle;
      for (int pointIndex = 0; pointIndex < dataInfoArray.Count; pointIndex++)
      {
        ChartElement3 erB = dataInfoArray.GetPoint(pointIndex);
        sweep_angle = GetSweepAngle(dataInfoArray[pointIndex].GetMargin(), seriesTotal);
        if (sweep_angle == 0d)
        {
          sweep_angle = 0.001;
        }
        if (seriesIndex == seriesList.Count - 1)
        {
          //最外层的数据点可以分离
          double angleRad = (360d - start_angle - sweep_angle / 2d) * Math.PI / 180d;
          // Only the outermost ring's points move outward. The offset is the custom height
          // percentage of the outer radius, taken along the slice's mid angle; 360 minus the
          // screen angle converts it to counter-clockwise, y-up radians. Each point recomputes the
          // centre and inner box from the unmoved centre. Example: explode 10, outer radius 100
          // and a mid angle at 3 o'clock move the segment 10 to the right.
          double explodeDistance = outerRadius * erB.GetCustomHeight() / 100d;
          double offsetX = explodeDistance * Math.Cos(angleRad);
          double offsetY = explodeDistance * Math.Sin(angleRad);
          centerX = rectangle0.X + rectangle0.Width / 2d + offsetX;
          centerY = rectangle0.Y + rectangle0.Height / 2d - offsetY;
          rectangle1.X = (float)(centerX - innerRadius);
          rectangle1.Y = (float)(centerY - innerRadius);
          rectangle1.Width = (float)(2d * innerRadius);
          rectangle1.Height = (float)(2d * innerRadius);
        }

        // Each segment path runs along the inner arc, out along the end edge, back along the outer
        // arc in reverse and in along the start edge. The inner arc is skipped when its box has no
        // size, as with a zero hole for the first ring, which leaves a wedge meeting at the
        // centre.
        GraphicsPath graphicsPath = new GraphicsPath();
        RectangleF rectangle3 = DrawingUtils.CloneRectangleF(rectangle1);
        if (rectangle3.Width > 0f && rectangle3.Height > 0f)
        {
          graphicsPath.AddArc(rectangle3, (float)start_angle, (float)sweep_angle);
        }

        // The edge points use 360 minus the screen angle with y subtracted, which puts them on the
        // same spots as the ends of the screen-angle arcs.
        double edgeRadian = (360d - start_angle - sweep_angle) * Math.PI / 180d;
        double x = innerRadius * Math.Cos(edgeRadian);
        double y = innerRadius * Math.Sin(edgeRadian);
        x = centerX + x;
        y = centerY - y;
        PointF innerEnd = new PointF((float)x, (float)y);
        x = (innerRadius + ringWidth) * Math.Cos(edgeRadian);
        y = (innerRadius + ringWidth) * Math.Sin(edgeRadian);
        x = centerX + x;
        y = centerY - y;
        PointF outerEnd = new PointF((float)x, (float)y);
        graphicsPath.AddLine(innerEnd, outerEnd);

        RectangleF outerRect = DrawingUtils.CloneRectangleF(rectangle1);
        outerRect.X -= (float)ringWidth;
        outerRect.Y -= (float)ringWidth;
        outerRect.Width += 2f * (float)ringWidth;
        outerRect.Height += 2f * (float)ringWidth;
        graphicsPath.AddArc(outerRect, (float)(start_angle + sweep_angle), -(float)sweep_angle);

        edgeRadian = (360d - start_angle) * Math.PI / 180d;
        x = innerRadius * Math.Cos(edgeRadian);
        y = innerRadius * Math.Sin(edgeRadian);
        x = centerX + x;
        y = centerY - y;
        PointF innerStart = new PointF((float)x, (float)y);
        x = (innerRadius + ringWidth) * Math.Cos(edgeRadian);
        y = (innerRadius + ringWidth) * Math.Sin(edgeRadian);
        x = centerX + x;
        y = centerY - y;
        PointF outerStart = new PointF((float)x, (float)y);
        graphicsPath.AddLine(outerStart, innerStart);
        graphicsPath.CloseFigure();

        // A zero-value point still has its path stored and filled, but it gets no outline shape.
        if (dataInfoArray[pointIndex].GetMargin() != 0d)
        {
          erB.GetLineFormat().SetShape(graphicsPath);
        }

        arrayList3.Add(erB);
        arrayList2.Add(graphicsPath);

        // As with pie slices, the bounds store the centre, with this ring's outer radius as width
        // and height. OffsetZ holds the inner radius, and OffsetX and OffsetY hold the start and
        // end screen angles.
        erB.SetBounds(new RectangleF(outerRect.X + outerRect.Width / 2f, outerRect.Y + outerRect.Height / 2f, outerRect.Width / 2f, outerRect.Height / 2f));
        erB.SetOffsetZ(rectangle3.Width / 2f);
        erB.SetOffsetX((float)start_angle);
        erB.SetOffsetY((float)(start_angle + sweep_angle));
        start_angle += sweep_angle;
      }
      innerRadius += ringWidth;
      rectangle1.X -= (float)ringWidth;
      rectangle1.Y -= (float)ringWidth;
      rectangle1.Width += 2f * (float)ringWidth;
      rectangle1.Height += 2f * (float)ringWidth;
    }
    for (int pathIndex = 0; pathIndex < arrayList3.Count; pathIndex++)
    {
      ChartElement3 erB2 = (ChartElement3)arrayList3[pathIndex];
      GraphicsPath graphicsPath = (GraphicsPath)arrayList2[pathIndex];
      erB2.GetFillFormat().FillShape(graphicsPath);
    }
    g.RestoreState(graphicsState);
    // PositionPieLabels receives the ring paths in drawing order, after the fills are done and
    // smoothing is restored.
    PositionPieLabels(g, o, rectangle0, seriesList, arrayList2);

    ChartSeriesNode config3 = (ChartSeriesNode)seriesList[seriesList.Count - 1];
    // Counting stops once a third outside-end label is found on the outermost ring, because the
    // spreading below runs only when there are more than two.
    int edge_count = 0; //最外层圆环中外部标签的数量
    for (int pointIndex = 0; pointIndex < config3.GetSeriesCollection().Count; pointIndex++)
    {
      if (config3.GetSeriesCollection().GetPoint(pointIndex).GetFormatter().GetPosition() == LabelPosition2.OutsideEnd)
      {
        ++edge_count;
        if (edge_count > 2)
        {
          break;
        }
      }
    }

    if (edge_count > 2)
    {
      //找出最外层圆环中相连的外部标签链
      ArrayList labelChains = CollectLabelChains(config3, rectangle0, LabelPosition2.OutsideEnd);
      // Chains are walked from the end, so removing one does not shift those not yet visited.
      // Within a chain, when two neighbours without custom positions differ in angle by more than
      // 2 degrees, the earlier one is removed. The index then steps back, so the same slot is
      // compared with its new neighbour. Chains left with fewer than two labels are dropped.
      for (int chainIndex = labelChains.Count - 1; chainIndex >= 0; chainIndex--)
      {
        IndexList chain = (IndexList)labelChains[chainIndex];
        for (int linkIndex = 0; linkIndex < chain.GetCount() - 1; linkIndex++)
        {
          DataLabel3 label = config3.GetSeriesCollection().GetPoint(chain[linkIndex]).GetLabel2();
          DataLabel3 nextLabel = config3.GetSeriesCollection().GetPoint(chain[linkIndex + 1]).GetLabel2();
          if (!label.HasCustomPosition() && !nextLabel.HasCustomPosition())
          {
            double angle1 = AngleConverter.ToDegrees(label.Angle);
            double angle2 = AngleConverter.ToDegrees(nextLabel.Angle);
            if (Math.Abs(angle1 - angle2) > 2d)
            {
              chain.RemoveAt(linkIndex--);
            }
          }
        }

        if (chain.GetCount() < 2)
        {
          labelChains.RemoveAt(chainIndex);
        }
      }

      // There are at most 10 passes. Each pass copies the chains, lets RestoreLabelBounds work on
      // them and fill restored, collects chains again over all positions, and runs
      // AdjustLeaderLine on every label in the copies. The copies are needed because labelChains
      // is replaced before the leader lines are adjusted. The loop stops early when the restored
      // count equals the number of labels left in chains, or when no chains remain.
      for (int pass = 0; pass < 10 && labelChains.Count > 0; pass++)
      {
        ArrayList chainCopies = new ArrayList();
        for (int chainIndex = 0; chainIndex < labelChains.Count; chainIndex++)
        {
          IndexList source = (IndexList)labelChains[chainIndex];
          IndexList copy = new IndexList();
          for (int linkIndex = 0; linkIndex < source.GetCount(); linkIndex++)
          {
            copy.Add(source[linkIndex]);
          }
          chainCopies.Add(copy);
        }

        IndexList restored = new IndexList();
        RestoreLabelBounds(config3, labelChains, rectangle0, rectangle0, restored);
        labelChains = CollectLabelChains(config3, rectangle0);
        for (int copyIndex = 0; copyIndex < chainCopies.Count; copyIndex++)
        {
          ChartSeriesNode config2 = config3;
          IndexList copiedChain = (IndexList)chainCopies[copyIndex];
          for (int linkIndex = 0; linkIndex < copiedChain.GetCount(); linkIndex++)
          {
            AdjustLeaderLine(config2, copiedChain[linkIndex], outerRadius);
          }
        }
        int itemCount = 0;
        foreach (IndexList remainingChain in labelChains)
        {
          itemCount += remainingChain.GetCount();
        }
        if (restored.GetCount() == itemCount)
        {
          break;
        }
      }
    }

    // The final pass over every ring records each visible label. Each record holds the label's
    // share of its series total (the signed value over the absolute total) and its bounds as
    // clamped by o.ClampBounds. Slot 4 is set to 0.
    for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
    {
      ChartSeriesNode series = (ChartSeriesNode)seriesList[seriesIndex];
      int styleFlag = series.GetStyleFlag();
      DataPointCollection dataInfoArray = series.GetSeriesCollection();
      double seriesTotal = 0d;
      for (int k = 0; k < dataInfoArray.Count; k++)
      {
        seriesTotal += Math.Abs(dataInfoArray[k].GetMargin());
      }
      for (int pointIndex = 0; pointIndex < dataInfoArray.Count; pointIndex++)
      {
        ChartElement3 erB = dataInfoArray.GetPoint(pointIndex);
        DataLabel3 gxQ = erB.GetLabel2();
        if (!IsLabelHidden(erB) && gxQ.IsShown())
        {
          double num4 = (seriesTotal == 0d) ? 0d : erB.GetMargin() / seriesTotal; //每一个数据项的比例
          RectangleF rectangleF3 = gxQ.Bounds;
          PointF anchor = gxQ.AnchorPoint;
          o.ClampBounds(ref rectangleF3);

          object[] array1 = new object[5];
          array1[0] = styleFlag;
          array1[1] = pointIndex; //数据项下标
          array1[2] = num4; //每一个数据项的比例
          array1[3] = rectangleF3; //数据项标签的位置
          array1[4] = 0d;
          chartMap.Add(array1);

          // A leader line is recorded only when the series has leader lines enabled and the label
          // has both a bend and an end point. The path runs from the anchor to the bend and then
          // to the end. The map_value entry holds the path and the series' leader line format, and
          // its other three slots stay null.
          if (series.HasLeaderLines() && !gxQ.LeaderEnd.IsEmpty && !gxQ.LeaderBend.IsEmpty)
          {
            GraphicsPath leaderPath = new GraphicsPath();
            leaderPath.AddLine(anchor, gxQ.LeaderBend);
            leaderPath.AddLine(gxQ.LeaderBend, gxQ.LeaderEnd);
            object[] leaderInfo = new object[5];
            leaderInfo[0] = leaderPath;
            leaderInfo[1] = series.GetLeaderLineFormat();
            map_value.Add(leaderInfo);
          }
        }
      }
    }
  }
}
