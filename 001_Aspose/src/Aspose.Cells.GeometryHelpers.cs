/*
 * Static helpers for chart layout and drawing: clamping a rectangle into an element, compacting
 * point lists, computing zoom percentages, stacking point margins against axis limits, converting
 * values to logarithms, classifying chart type codes, inserting points in X order, mapping colors
 * and checking widened lines for overlap. TryDistributeDeltaByRatio scales axis limits and passes
 * them to TryDistributeDelta. The insertion helpers keep a point list and a parallel index list at
 * the same positions, and ClearRemovedEntries relies on that pairing to null points by index. The
 * three overlap checks build a path, store the widening pen in pens[0] for the caller, widen the
 * path and test its intersection with each shape through context.ActiveSettings().szi.
 */
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Color = System.Drawing.Color;

internal sealed class GeometryHelpers
{
  /// <summary>
  /// The rectangle is moved, never resized; when it is wider than the element, the right-edge
  /// correction runs last and leaves X negative, e.g. element width 100 and rect width 150 give X =
  /// -50.
  /// </summary>
  internal static void ClampRectangleToBounds(ChartElement element, ref RectangleF rect)
  {
    if (rect.X < 0.0f)
      rect.X = 0.0f;
    if (rect.Right > element.Width)
      rect.X = element.Width - rect.Width;
    if (rect.Y < 0.0f)
      rect.Y = 0.0f;
    if (rect.Bottom <= element.Height)
      return;
    rect.Y = element.Height - rect.Height;
  }

  internal static PointF[] ToPointArray(System.Collections.ArrayList points)
  {
    // Nulls are removed from the caller's list in place, and the index steps back after each
    // removal so the entry shifted into that slot is also checked.
    for (int index = 0; index < points.Count; ++index)
    {
      if (points[index] == null)
      {
        points.RemoveAt(index);
        --index;
      }
    }
    PointF[] pointFArray = new PointF[points.Count];
    DrawingUtils.ProcessPoints(pointFArray);
    // Every remaining entry must be a boxed PointF, or the unboxing cast throws.
    for (int index = 0; index < points.Count; ++index)
      pointFArray[index] = (PointF) points[index];
    return pointFArray;
  }

  internal static float ComputeZoomPercent(ChartElement element, bool horizontal)
  {
    // The zoom starts at 250 and drops by the percentage by which the chosen side exceeds the 480
    // x 288 base, never below 100; e.g. horizontal with width 600 gives 250 - 25 = 225, and a
    // width of 1200 or more gives 100.
    SizeF sizeF = new SizeF(480f, 288f);
    float num = 250f;
    if (horizontal)
    {
      if (element.Width > sizeF.Width)
        num -= (element.Width - sizeF.Width) / sizeF.Width * 100f;
    }
    else if (element.Height > sizeF.Height)
      num -= (element.Height - sizeF.Height) / sizeF.Height * 100f;
    if (num < 100f)
      num = 100f;
    return num;
  }

  internal static bool TryDistributeDelta(
    ref double value,
    out double total,
    IList points,
    int count,
    int index,
    double max,
    double min)
  {
    // Adds value to the running sum of same-sign margins at slot index of the first count points,
    // keeping the sum within max for a non-negative value or within min for a negative one. It
    // returns false with value zeroed when the limit leaves no room or the existing margins
    // already overrun it; otherwise value is clipped so total stops at the limit. Example: max 10,
    // margins 3 and 4, value 5: total reaches 7, 7 + 5 exceeds 10, so value becomes 3 and total
    // 10.
    total = 0.0;
    if (value >= 0.0)
    {
      // A positive value with max at or below zero, or a zero value with a negative max, cannot be
      // placed at all.
      if (value > 0.0 && max <= 0.0 || value == 0.0 && max < 0.0)
      {
        value = 0.0;
        total = 0.0;
        return false;
      }
      for (int i = 0; i < count; ++i)
      {
        // Each entry of points must be a DataPoint; null items are skipped.
        DrawingObject item = ((DataPoint) points[i]).aqfl()[index];
        if (item != null)
        {
          double d = item.GetMargin();
          // Only non-negative margins build the positive stack; negative margins are ignored here
          // and counted only by the branch for negative values.
          if (d >= 0.0)
          {
            if (total + d <= max)
            {
              total += d;
            }
            else
            {
              total = max;
              value = 0.0;
              return false;
            }
          }
        }
      }
      if (value + total <= max)
      {
        total += value;
      }
      else
      {
        value = max - total;
        total = max;
      }
    }
    else
    {
      // Mirror of the positive branch: only negative margins are summed, and the limit is min,
      // which the total may not go below.
      if (value < 0.0 && min >= 0.0 || value == 0.0 && min > 0.0)
      {
        value = 0.0;
        total = 0.0;
        return false;
      }
      for (int i = 0; i < count; ++i)
      {
        DrawingObject item = ((DataPoint) points[i]).aqfl()[index];
        if (item != null)
        {
          double d = item.GetMargin();
          if (d < 0.0)
          {
            if (total + d >= min)
            {
              total += d;
            }
            else
            {
              total = min;
              value = 0.0;
              return false;
            }
          }
        }
      }
      if (value + total >= min)
      {
        total += value;
      }
      else
      {
        value = min - total;
        total = min;
      }
    }
    return true;
  }

  internal static double SumAbsoluteValues(IList points, int index)
  {
    // Margins are added by magnitude, so signs are lost: margins 3 and -4 give 7; null items add
    // nothing.
    double sum = 0.0;
    for (int i = 0; i < points.Count; ++i)
    {
      DrawingObject item = ((DataPoint) points[i]).aqfl()[index];
      if (item != null)
      {
        double margin = item.GetMargin();
        sum += System.Math.Abs(margin);
      }
    }
    return sum;
  }

  internal static bool TryDistributeDeltaByRatio(
    ref double value,
    out double total,
    IList points,
    int count,
    int index,
    AxisLayoutData axis,
    double ratio)
  {
    // Both axis limits are scaled by ratio before the check; e.g. bskw() of 200 with ratio 0.5
    // caps the positive stack at 100.
    double max = axis.bskw() * ratio;
    double min = axis.bsla() * ratio;
    return GeometryHelpers.TryDistributeDelta(ref value, out total, points, count, index, max, min);
  }

  internal static void ApplyLogScale(AxisLayoutData xAxis, AxisLayoutData yAxis, DataPointCollectionBase series, DataPoint point)
  {
    // Types that pass IsSecondaryKind are returned from at once, so neither axis conversion
    // applies to them.
    if (GeometryHelpers.IsSecondaryKind(point.GetChartType()))
      return;
    // Only when the x axis reports bskp() and the type is a special kind are angles replaced by
    // their logarithm in base xAxis.bidx().
    if (xAxis.bskp() && GeometryHelpers.IsSpecialKind(point.GetChartType()))
    {
      for (int index1 = 0; index1 < series.Count; ++index1)
      {
        for (int index2 = 0; index2 < series[index1].aqfl().Count; ++index2)
        {
          DrawingObject item = series[index1].aqfl()[index2];
          if (item != null)
          {
            // The logarithm is taken only for positive angles; a non-positive angle that still
            // reports HasValue() is locked instead of converted.
            if (item.GetAngle() > 0.0)
              item.SetAngle(System.Math.Log(item.GetAngle(), xAxis.bidx()));
            else if (item.HasValue())
              item.SetLocked(true);
          }
        }
      }
      // Rows of a FormatConditionList get their zew and zet values converted the same way, each
      // only when positive, and non-positive values are left as they are.
      if (series is FormatConditionList list && list.HasAnyRows())
      {
        for (int index = 0; index < list.GetRows().Count; ++index)
        {
          DrawingContainer row = (DrawingContainer) list.GetRows()[index];
          if (row != null)
          {
            if (row.zew() > 0.0)
              row.zes(System.Math.Log(row.zew(), xAxis.bidx()));
            if (row.zet() > 0.0)
              row.zer(System.Math.Log(row.zet(), xAxis.bidx()));
          }
        }
      }
    }
    // The y-axis pass converts each item's margin to its logarithm in base yAxis.bidx() and locks
    // items whose margin is zero or negative.
    if (!yAxis.bskp())
      return;
    for (int index1 = 0; index1 < series.Count; ++index1)
    {
      for (int index2 = 0; index2 < series[index1].aqfl().Count; ++index2)
      {
        DrawingObject item = series[index1].aqfl()[index2];
        if (item != null)
        {
          if (item.GetMargin() > 0.0)
            item.SetMargin(System.Math.Log(item.GetMargin(), yAxis.bidx()));
          else
            item.SetLocked(true);
        }
      }
    }
  }

  internal static bool IsPrimaryKind(ChartType2 type)
  {
    // Fourteen fixed type codes count as primary.
    switch ((int) type)
    {
      case 1:
      case 4:
      case 7:
      case 10:
      case 15:
      case 19:
      case 22:
      case 25:
      case 29:
      case 32:
      case 38:
      case 41:
      case 51:
      case 54:
        return true;
      default:
        return false;
    }
  }

  internal static bool IsSecondaryKind(ChartType2 type)
  {
    // Each code here is one above a code in IsPrimaryKind.
    switch ((int) type)
    {
      case 2:
      case 5:
      case 8:
      case 11:
      case 16:
      case 20:
      case 23:
      case 26:
      case 30:
      case 33:
      case 39:
      case 42:
      case 52:
      case 55:
        return true;
      default:
        return false;
    }
  }

  internal static bool IsSpecialKind(ChartType2 type)
  {
    int kind = (int) type;
    // Codes 12 and 13 and the range 60 to 64 inclusive count as special.
    return kind == 12 || kind == 13 || kind >= 60 && kind <= 64;
  }

  internal static bool IsTertiaryKind(ChartType2 type)
  {
    // This set of codes is the same as in IsSecondaryKind, so the two methods give the same answer
    // for every value.
    switch ((int) type)
    {
      case 2:
      case 5:
      case 8:
      case 11:
      case 16:
      case 20:
      case 23:
      case 26:
      case 30:
      case 33:
      case 39:
      case 42:
      case 52:
      case 55:
        return true;
      default:
        return false;
    }
  }

  internal static void InsertSortedPoint(PointF point, IList points, IList indexes, int index)
  {
    // The point goes in front of the first non-null entry with a strictly larger X, so it lands
    // after existing points with equal X, and indexes gets index at the same position. Null
    // entries are passed over.
    if (points.Count == 0)
    {
      points.Add((object) point);
      indexes.Add((object) index);
    }
    else
    {
      int position;
      for (position = 0; position < points.Count; ++position)
      {
        if (points[position] != null)
        {
          PointF pointF = (PointF) points[position];
          if (point.X < pointF.X)
          {
            points.Insert(position, (object) point);
            indexes.Insert(position, (object) index);
            break;
          }
        }
      }
      // After an insert, position is below the grown Count and the method returns; only a full
      // scan with no larger X reaches the append.
      if (position != points.Count)
        return;
      points.Add((object) point);
      indexes.Add((object) index);
    }
  }

  internal static void InsertPointOrdered(PointF point, System.Collections.ArrayList points, IndexList indexes, int index, bool ascending)
  {
    if (points.Count == 0)
    {
      points.Add((object) point);
      indexes.lxu(index);
    }
    else
    {
      bool inserted = false;
      // Ascending order inserts before the first entry with X greater than or equal to the new X,
      // or at the first null, so a new point goes ahead of equal X values. Each change to points
      // is repeated on indexes through lxt, or lxu when appending.
      if (ascending)
      {
        for (int position = 0; position <= points.Count - 1; ++position)
        {
          if (points[position] == null)
          {
            points.Insert(position, (object) point);
            indexes.lxt(position, index);
            inserted = true;
            break;
          }
          PointF pointF = (PointF) points[position];
          if (point.X <= pointF.X)
          {
            points.Insert(position, (object) point);
            indexes.lxt(position, index);
            inserted = true;
            break;
          }
        }
        if (inserted)
          return;
        points.Add((object) point);
        indexes.lxu(index);
      }
      else
      {
        // Descending scans from the end and inserts after the last entry whose X is less than or
        // equal to the new X, or after the last null; with no match the point goes to the front.
        for (int position = points.Count - 1; position >= 0; --position)
        {
          if (points[position] == null)
          {
            if (position == points.Count - 1)
            {
              points.Add((object) point);
              indexes.lxu(index);
            }
            else
            {
              points.Insert(position + 1, (object) point);
              indexes.lxt(position + 1, index);
            }
            inserted = true;
            break;
          }
          PointF pointF = (PointF) points[position];
          if (point.X >= pointF.X)
          {
            if (position == points.Count - 1)
            {
              points.Add((object) point);
              indexes.lxu(index);
            }
            else
            {
              points.Insert(position + 1, (object) point);
              indexes.lxt(position + 1, index);
            }
            inserted = true;
            break;
          }
        }
        if (inserted)
          return;
        points.Insert(0, (object) point);
        indexes.lxt(0, index);
      }
    }
  }

  internal static void ClearRemovedEntries(System.Collections.ArrayList points, IndexList indexes, IndexList removed)
  {
    // For each removed entry, the first matching value in indexes is searched forward from
    // position i, then backward from min(i, last) if nothing matched. The point at the match is
    // set to null rather than removed, so both lists keep their length and positions, and at most
    // one point is cleared per removed entry.
    for (int i = 0; i < removed.lxt(); ++i)
    {
      int num = removed[i];
      bool found = false;
      int index;
      for (index = i; index < indexes.lxt(); ++index)
      {
        if (num == indexes[index])
        {
          points[index] = (object) null;
          found = true;
          break;
        }
      }
      if (!found)
      {
        for (index = System.Math.Min(i, indexes.lxt() - 1); index >= 0; --index)
        {
          if (num == indexes[index])
          {
            points[index] = (object) null;
            break;
          }
        }
      }
    }
  }

  internal static Color MapColorToPalette(Chart chart, Color color, CellColor2 source)
  {
    // The input color is wrapped as an RGB CellColor2, every tint stop from source is copied onto
    // it through azok, and the final color is resolved against chart.Worksheet.cixw.cjet().
    CellColor2 cellColor = new CellColor2(true);
    cellColor.SetColor(ColorType.RGB, color.ToArgb());
    TintStopList stops = source.EnsureTintStops();
    for (int index = 0; index < stops.Count; ++index)
      cellColor.EnsureTintStops().azok(stops[index]);
    return cellColor.GetColor(chart.Worksheet.cixw.cjet(), chart);
  }

  internal static bool ArePathsUnobstructed(
    RenderContext context,
    System.Collections.ArrayList linePoints,
    LineStyle line,
    System.Collections.ArrayList paths,
    System.Collections.ArrayList pens)
  {
    GraphicsPath linePath = new GraphicsPath();
    // linePoints must hold at least two points; a third or fourth point adds one more segment, and
    // entries beyond four are ignored.
    linePath.AddLine((PointF) linePoints[0], (PointF) linePoints[1]);
    if (linePoints.Count == 3)
      linePath.AddLine((PointF) linePoints[1], (PointF) linePoints[2]);
    else if (linePoints.Count == 4)
      linePath.AddLine((PointF) linePoints[2], (PointF) linePoints[3]);
    // FillFormat3 styles build their pen from the path through axff, and other styles through
    // LineDrawer.uof; either way the pen is left in pens[0] for the caller.
    if (line is FillFormat3)
    {
      if (pens.Count == 0)
        pens.Add((object) line.axff(linePath));
      else
        pens[0] = (object) line.axff(linePath);
    }
    else if (pens.Count == 0)
      pens.Add((object) LineDrawer.uof(line));
    else
      pens[0] = (object) LineDrawer.uof(line);
    linePath.Widen(((LinePen) pens[0]).aums());
    // The check returns false as soon as szi rejects the overlap of the widened line with any
    // path; an empty paths list gives true.
    for (int index = 0; index < paths.Count; ++index)
    {
      GraphicsPath path = (GraphicsPath) paths[index];
      using (Region region = new Region(linePath))
      {
        region.Intersect(path);
        if (!context.ActiveSettings().szi(region))
          return false;
      }
    }
    return true;
  }

  internal static bool ArePieSegmentsClear(
    RenderContext context,
    System.Collections.ArrayList linePoints,
    LineStyle line,
    DataLabel2[] segments,
    System.Collections.ArrayList pens)
  {
    GraphicsPath graphicsPath = new GraphicsPath();
    // The first three entries of linePoints form the line, so the list needs at least three
    // points.
    graphicsPath.AddLine((PointF) linePoints[0], (PointF) linePoints[1]);
    graphicsPath.AddLine((PointF) linePoints[1], (PointF) linePoints[2]);
    if (pens.Count == 0)
      pens.Add((object) line.axff(graphicsPath));
    else
      pens[0] = (object) line.axff(graphicsPath);
    graphicsPath.Widen(((LinePen) pens[0]).aums());
    // Each segment is tested twice: once for the pie at aurx() and once for the same pie moved
    // down by aury(), and a failed szi check on either one returns false.
    foreach (DataLabel2 segment in segments)
    {
      GraphicsPath topPie = new GraphicsPath();
      topPie.AddPie(segment.aurx().X, segment.aurx().Y, segment.aurx().Width, segment.aurx().Height, segment.aurj(), segment.aurk());
      using (Region region = new Region(graphicsPath))
      {
        region.Intersect(topPie);
        if (!context.ActiveSettings().szi(region))
          return false;
      }
      GraphicsPath bottomPie = new GraphicsPath();
      bottomPie.AddPie(segment.aurx().X, segment.aurx().Y + segment.aury(), segment.aurx().Width, segment.aurx().Height, segment.aurj(), segment.aurk());
      using (Region region = new Region(graphicsPath))
      {
        region.Intersect(bottomPie);
        if (!context.ActiveSettings().szi(region))
          return false;
      }
    }
    return true;
  }

  internal static bool AreArcSegmentsClear(
    RenderContext context,
    System.Collections.ArrayList linePoints,
    LineStyle line,
    dhk[] arcs,
    System.Collections.ArrayList pens)
  {
    GraphicsPath graphicsPath = new GraphicsPath();
    graphicsPath.AddLine((PointF) linePoints[0], (PointF) linePoints[1]);
    graphicsPath.AddLine((PointF) linePoints[1], (PointF) linePoints[2]);
    // The pen always comes from LineDrawer.uof here, whatever the line style type; otherwise the
    // check matches ArePieSegmentsClear, using aljg(), alja(), aljb() and aljh() of each arc.
    if (pens.Count == 0)
      pens.Add((object) LineDrawer.uof(line));
    else
      pens[0] = (object) LineDrawer.uof(line);
    graphicsPath.Widen(((LinePen) pens[0]).aums());
    foreach (dhk arc in arcs)
    {
      GraphicsPath topPie = new GraphicsPath();
      topPie.AddPie(arc.aljg().X, arc.aljg().Y, arc.aljg().Width, arc.aljg().Height, arc.alja(), arc.aljb());
      using (Region region = new Region(graphicsPath))
      {
        region.Intersect(topPie);
        if (!context.ActiveSettings().szi(region))
          return false;
      }
      GraphicsPath bottomPie = new GraphicsPath();
      bottomPie.AddPie(arc.aljg().X, arc.aljg().Y + arc.aljh(), arc.aljg().Width, arc.aljg().Height, arc.alja(), arc.aljb());
      using (Region region = new Region(graphicsPath))
      {
        region.Intersect(bottomPie);
        if (!context.ActiveSettings().szi(region))
          return false;
      }
    }
    return true;
  }

  internal static Color ToGrayscale(Color color)
  {
    // Weighted brightness with weights 0.299, 0.587 and 0.114, truncated toward zero, with alpha
    // kept; e.g. pure red (255, 0, 0) gives 76.
    int num = (int) (byte) (color.R * 0.299f + color.G * 0.587f + color.B * 0.114f);
    return Color.FromArgb((int) color.A, num, num, num);
  }
}
