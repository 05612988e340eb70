/*
 * Turns GDI+ drawing values into text. Numbers go through NumberFormatter with the digit count
 * fixed at construction, and colours, points, matrices and number lists are built from that.
 * Joins, caps and wrap modes map to StringTable strings. GetDashArray rewrites a pen's dash
 * pattern, moving length between dashes and gaps when the pen has round or square caps.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

sealed class SvgFormatter
{
 int digits;
 internal SvgFormatter (int digits)
 {
  this.digits = digits;
 }
 internal double ToPoints (double value)
 {
  // The value is multiplied by 96 before UnitConverter2.PointsToInches; FormatPoints formats the
  // result.
  return UnitConverter2.PointsToInches(value * 96.0);
 }
 internal string FormatPoints (double value)
 {
  return this.FormatNumber(ToPoints(value));
 }
 internal string FormatColor (Color color)
 {
  // ToArgb packs alpha into the top byte, so the alpha channel reaches NumberFormatter.apel too.
  return StringTable.xjd(-301351107) + NumberFormatter.apel(color.ToArgb());
 }
 internal string FormatMatrix (Matrix matrix)
 {
  // Elements is m11, m12, m21, m22, dx, dy, written in that order with commas and no spaces.
  float[] elements = matrix.Elements;
  System.Text.StringBuilder builder = new System.Text.StringBuilder(64);
  builder.Append(FormatNumber(elements[0]));
  builder.Append(',');
  builder.Append(FormatNumber(elements[1]));
  builder.Append(',');
  builder.Append(FormatNumber(elements[2]));
  builder.Append(',');
  builder.Append(FormatNumber(elements[3]));
  builder.Append(',');
  builder.Append(FormatNumber(elements[4]));
  builder.Append(',');
  builder.Append(FormatNumber(elements[5]));
  return builder.ToString();
 }
 internal string FormatPoint (PointF point)
 {
  return FormatNumber(point.X) + StringTable.xjd(-301353964) + FormatNumber(point.Y);
 }
 internal string FormatNumber (double value)
 {
  return NumberFormatter.aped(value, digits);
 }
 internal string FormatLineJoin (LineJoin join)
 {
  // Bevel and any unlisted join share one string; Miter and MiterClipped share another.
  switch (join)
  {
   case LineJoin.Bevel:
     return StringTable.xjd(-301248594);
   case LineJoin.Round:
     return StringTable.xjd(-301248618);
   case LineJoin.MiterClipped:
   case LineJoin.Miter:
     return StringTable.xjd(-301248614);
   default:
     return StringTable.xjd(-301248594);
  }
 }
 internal string FormatLineCap (LineCap cap)
 {
  // Unlisted caps fall back to the same string as Square; Round uses the same string id as
  // LineJoin.Round.
  switch (cap)
  {
   case LineCap.NoAnchor:
   case LineCap.DiamondAnchor:
   case LineCap.ArrowAnchor:
   case LineCap.AnchorMask:
   case LineCap.Flat:
   case LineCap.Custom:
     return StringTable.xjd(-301294850);
   case LineCap.Square:
   case LineCap.SquareAnchor:
     return StringTable.xjd(-301248513);
   case LineCap.Round:
   case LineCap.RoundAnchor:
     return StringTable.xjd(-301248618);
   case LineCap.Triangle:
     return StringTable.xjd(-301248534);
   default:
     return StringTable.xjd(-301248513);
  }
 }
 internal string FormatDashCap (DashCap cap)
 {
  switch (cap)
  {
   case DashCap.Flat:
     return StringTable.xjd(-301294850);
   case DashCap.Round:
     return StringTable.xjd(-301248618);
   case DashCap.Triangle:
     return StringTable.xjd(-301248534);
   default:
     return StringTable.xjd(-301248513);
  }
 }
 internal string FormatArray (float[] values)
 {
  // Values are separated by single spaces with none trailing; an empty array yields an empty
  // string.
  System.Text.StringBuilder builder = new System.Text.StringBuilder();
  for (int index = 0; index<values.Length; index++)
  {
   builder.Append(FormatNumber(values[index]));
   if (index<values.Length-1)
   {
    builder.Append(' ');
   }
  }
  return builder.ToString();
 }
 internal string FormatWrapMode (WrapMode mode)
 {
  switch (mode)
  {
   case WrapMode.Clamp:
     return StringTable.xjd(-301366022);
   case WrapMode.Tile:
     return StringTable.xjd(-301294869);
   case WrapMode.TileFlipX:
     return StringTable.xjd(-301294880);
   case WrapMode.TileFlipY:
     return StringTable.xjd(-301294884);
   case WrapMode.TileFlipXY:
     return StringTable.xjd(-301294904);
   default:
     return StringTable.xjd(-301366022);
  }
 }
 [BoolFlag(true)]
 internal static float[] CreateAdjustedArray (StrokePen pen, bool widen)
 {
  float[] pattern = PathPainter.GetDashPattern(pen);
  AdjustDashes(pen, pattern, widen);
  return pattern;
 }
 static void AdjustDashes (StrokePen pen, float[] pattern, bool widen)
 {
  // With widen set, even entries (dashes) lose one and odd entries (gaps) gain one, so each
  // dash–gap pair keeps its total; e.g. [3, 2, 4, 1] becomes [2, 3, 3, 2]. Without widen the
  // pattern is left as it is.
  for (int index = 0; index < pattern.Length; index++)
  {
   if (BinaryHelpers.IsOdd((long)index))
   {
    float value = pattern[index];
    if (widen)
     value++;
    pattern[index] = value;
   } else
   {
    float value = pattern[index];
    if (widen)
     value--;
    pattern[index] = value;
   }
  }
 }
 internal float[] GetDashArray (StrokePen pen)
 {
  // widen holds when bgdu or bgdv is LineCap.Round or Square, or when bgdw is DashCap.Round.
  bool widen = pen.bgdu()==LineCap.Round||pen.bgdu()==LineCap.Square||pen.bgdv()==LineCap.Round||pen.bgdv()==LineCap.Square||pen.bgdw()==DashCap.Round;
  float[] pattern = CreateAdjustedArray(pen, widen);
  // For example, [1, 1] with round caps becomes [0, 2] and then [0.01, 2].
  for (int index = 0; index<pattern.Length; index++)
  {
   // Zero or negative entries become 0.01, so a dash shortened to nothing still draws as a dot.
   if (pattern[index]<=0)
   {
    pattern[index] = 0.01f;
   }
  }
  return pattern;
 }
}
