/// <summary>
/// Turns a polyline parse result into text path commands and writes them to context in a single
/// call. ApplyTo rejects shapes with fewer than two points and hands results tagged with
/// EnabledFlag2 to Process. Otherwise it builds one line command per consecutive point pair.
/// CreateTarget packages the points with legend flags into ReportOptions.
/// </summary>
internal sealed class PathCommandBuilder : StyleApplier3
{
   public override void ApplyTo(ParseResult result)
   {
      // The cast assumes result is a PolylineShape; any other type throws InvalidCastException.
      if (((PolylineShape)result).GetPoints().Count < 2)
      {
         throw new System.ArgumentException(StringDecoder2.GetString(1580710166));
      }
      if (result.GetTag() != null && result.GetTag() is EnabledFlag2)
      {
         Process(result);
         return;
      }
      BuildPath(result);
   }
   protected override ReportOptions CreateTarget(ParseResult result, ElementFlags flags)
   {
      PolylineShape polyline = result as PolylineShape;
      ReportOptions options = new ReportOptions(ReportMode.Default);
      options.SetLegend(flags);
      options.SetItems(polyline.GetPoints());
      return options;
   }
   private void BuildPath(ParseResult result)
   {
      System.Text.StringBuilder segment;
      System.Collections.Generic.IList<FloatPoint2> points;
      System.Text.StringBuilder path;
      string name;
      int index;
      float lastX;
      float lastY;
      float x;
      float y;
      EnabledFlag2 closeFlag;
      RgbaColor color = ImageTools.ResolveDefaultColor(result, ElementFlags.Stroke);
      // A null name leaves out the per-segment name prefix.
      name = ResolveName(color);
      points = ((PolylineShape)result).GetPoints();
      index = 0;
      lastX = -1f;
      lastY = -1f;
      segment = new System.Text.StringBuilder();
      path = new System.Text.StringBuilder();
      foreach (FloatPoint2 point in points)
      {
         x = point.X;
         y = point.Y;
         // The first point only seeds lastX and lastY, so the -1 starting values are never
         // emitted. Each later point emits one segment from the previous point. For example,
         // (0,0),(1,2),(3,4) gives two segments: 0,0 to 1,2 and 1,2 to 3,4.
         if (index++ == 0)
         {
            lastX = x;
            lastY = y;
         }
         else
         {
            if (name != null)
            {
               segment.Append(StringDecoder2.GetString(1580711068) + name + StringDecoder2.GetString(1580711058));
            }
            // Coordinates are formatted with the looked-up format string and ImageTools.Culture
            // rather than the thread culture.
            segment.Append(StringDecoder2.GetString(1580710356)).Append(lastX.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',').Append(lastY.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(StringDecoder2.GetString(1580710379)).Append(x.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',').Append(y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(')');
            lastX = x;
            lastY = y;
            path.Append(segment.ToString());
            // Clearing segment lets the same builder be reused for the next pair.
            segment.Length = 0;
         }
      }
      closeFlag = result.GetTag() as EnabledFlag2;
      if (closeFlag != null && closeFlag.IsEnabled())
      {
         segment.Append(StringDecoder2.GetString(1580711752)).Append('(').Append(points[0].X.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',').Append(points[0].Y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(')').Append('(').Append(lastX.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',').Append(lastY.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(')');
      }
      path.Append(segment.ToString());
      segment.Length = 0;
      context.Write(path.ToString());
   }
}
