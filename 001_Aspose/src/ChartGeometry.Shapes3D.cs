internal partial struct ChartGeometry {
/// <summary>
/// Like RadialPoint, but it first moves position to the bar's middle by adding width/2 and uses top
/// + offsetY as the row. It then nudges the result vertically by 2*DataLabelRenderer.bmix+1: up
/// when above is true, down otherwise.
/// </summary>
private static System.Drawing.PointF RadialPointWithOffset(ChartTitle chart, float position, float width, float depth, float top, float offsetY, bool above) {
float center = chart.GetHeaderText().alqy();
position+=width/2f;
System.Drawing.PointF point = System.Drawing.PointF.Empty;
// Positions at or left of the center use corner 0 and the rest use corner 1. The span is twice the
// distance from the center because RotatedCornerPoint centers the front edge on its own center
// line, so each corner sits half the span out.
if (position <= center) {
float span = 2f*(center-position);
point = RotatedCornerPoint(chart, top+offsetY, span, depth, 0);
}
else {
float span = 2f*(position-center);
point = RotatedCornerPoint(chart, top+offsetY, span, depth, 1);
}
// Y grows downward in System.Drawing, so subtracting the shift moves the point up.
float shift = 2*DataLabelRenderer.bmix+1;
if (above) {
point.Y-=shift;
}
else {
point.Y+=shift;
}
return point;
}
/// <summary>
/// Maps a horizontal position to a corner of a rotated box centered on the chart, with no shift
/// along the bar and no vertical offset. It picks corner 0 when position is at or left of alqy()
/// and corner 1 otherwise, with the span set to twice the distance from alqy().
/// </summary>
internal static System.Drawing.PointF RadialPoint(ChartTitle chart, float position, float depth, float top) {
float center = chart.GetHeaderText().alqy();
float span = 0f;
if (position <= center) {
span = 2f*(center-position);
return RotatedCornerPoint(chart, top, span, depth, 0);
}
span = 2f*(position-center);
return RotatedCornerPoint(chart, top, span, depth, 1);
}
/// <summary>
/// Returns the point on a bar's side at the vertical middle (top + height/2) that suits the current
/// rotation. The rotation is split into 45-degree sectors, and each sector picks three things: the
/// horizontal shift along the bar (0, half or full width), whether depth is kept, and whether a
/// back corner is used. For example, rotation 100 falls in sector 2, so shift = width and depth =
/// 0; a zero depth makes the front and back corners coincide. A rotation outside the cases keeps
/// shift 0 and the given depth.
/// </summary>
internal static System.Drawing.PointF SliceEdgePoint(ChartTitle chart, float position, float width, float depth, float top, float height) {
float shift = 0f;
float span;
// Integer division gives sector 0 for rotations 0–44, 1 for 45–89, and so on up to 8 for 360–404.
int sector = chart.GetRotation()/45;
int backSide = 0;
switch (sector) {
case 0:
case 8:
shift = width/2f;
break;
case 1:
shift = width;
depth = 0f;
break;
case 2:
shift = width;
depth = 0f;
break;
case 3:
shift = width/2f;
// Sectors 3 and 4 set backSide to different values, but only a zero versus non-zero check is made
// below. Any non-zero value switches to the back corners 3 and 2.
backSide = 1;
break;
case 4:
shift = width/2f;
backSide = 2;
break;
case 5:
shift = 0f;
depth = 0f;
break;
case 6:
shift = 0f;
depth = 0f;
break;
case 7:
shift = width/2f;
break;
}
float center = chart.GetHeaderText().alqy();
position+=shift;
if (position <= center) {
span = 2f*(center-position);
int nearCorner;
if (backSide == 0) {
nearCorner = 0;
}
else {
nearCorner = 3;
}
return RotatedCornerPoint(chart, top+height/2f, span, depth, nearCorner);
}
span = 2f*(position-center);
int farCorner;
if (backSide == 0) {
farCorner = 1;
}
else {
farCorner = 2;
}
return RotatedCornerPoint(chart, top+height/2f, span, depth, farCorner);
}
/// <summary>
/// Draws each data label above or below its anchor with a 4-pixel gap, centered horizontally. Every
/// entry in items must be an object[] laid out as {series index (int), point index (int), anchor
/// PointF, above (bool), connector PointF}, or the casts throw. Example: anchor (100,50) and a
/// 40x12 label placed above give left 80 and top 50-12-4 = 34.
/// </summary>
internal static void PlaceLabelsVertically(RenderContext context, ChartTitle chart, System.Collections.ArrayList items) {
DataLabel3 label = null;
FormatConditionList seriesList = chart.GetCanvas();
for (int index = 0; index < items.Count; index++) {
object[] item = (object[])items[index];
int seriesIndex;
int pointIndex;
ChartSeriesNode series;
float top;
bool above = (bool)item[3];
seriesIndex = (int)item[0];
pointIndex = (int)item[1];
System.Drawing.PointF anchor = (System.Drawing.PointF)item[2];
System.Drawing.PointF connectorPoint = (System.Drawing.PointF)item[4];
series = seriesList.GetConditionAt(seriesIndex);
// The label is looked up through the series collection before AttachDataLabels and MeasureLabel
// run. The same object then receives the rectangle and the drawing calls for this point.
label = series.GetSeriesCollection().opb(pointIndex).GetLabel2();
DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
System.Drawing.SizeF size = DataLabelRenderer.MeasureLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, (int)chart.GetHeaderText().alqv(), index);
float left = anchor.X-size.Width/2f;
float gap = 4f;
if (above) {
top = anchor.Y-size.Height-gap;
}
else {
top = anchor.Y+gap;
}
// The position is rounded and the size is rounded up, so the stored rectangle is never smaller
// than the measured text.
label.bepg().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt(left), DrawingUtils.RoundToInt(top), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
label.bepg().aebx();
DataLabelRenderer.DrawLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, label.bepg().aoec);
// A connector is skipped only when both aoez() and aofa() are true. It is also drawn only when
// series.aqgd() holds, and it runs from the label box stored in aoec to the item's connector
// point.
bool hidden = (label.bepg().aoez()&&label.bepg().aofa());
if (series.aqgd()&&!hidden) {
DataLabelRenderer.DrawConnector(context, series.aqgf(), label.bepg().aoec, connectorPoint, 4f, System.Drawing.RectangleF.Empty, 0);
}
}
}
/// <summary>
/// Draws each label centered on its anchor in both directions. Items are laid out as {series index,
/// point index, anchor, start PointF, end PointF}, where start and end bound the span the connector
/// may attach to.
/// </summary>
internal static void PlaceLabelsCentered(RenderContext context, ChartTitle chart, System.Collections.ArrayList items) {
DataLabel3 label = null;
FormatConditionList seriesList = chart.GetCanvas();
for (int index = 0; index < items.Count; index++) {
object[] item = (object[])items[index];
int seriesIndex;
int pointIndex;
ChartSeriesNode series;
float left, top;
float middle;
seriesIndex = (int)item[0];
pointIndex = (int)item[1];
System.Drawing.PointF anchor = (System.Drawing.PointF)item[2];
System.Drawing.PointF start = (System.Drawing.PointF)item[3];
System.Drawing.PointF end = (System.Drawing.PointF)item[4];
series = seriesList.GetConditionAt(seriesIndex);
label = series.GetSeriesCollection().opb(pointIndex).GetLabel2();
DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
System.Drawing.SizeF size = DataLabelRenderer.MeasureLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, (int)chart.GetHeaderText().alqv(), index);
left = anchor.X-size.Width/2f;
top = anchor.Y-size.Height/2f;
label.bepg().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt(left), DrawingUtils.RoundToInt(top), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
label.bepg().aebx();
DataLabelRenderer.DrawLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, label.bepg().aoec);
bool hidden = (label.bepg().aoez()&&label.bepg().aofa());
if (series.aqgd()&&!hidden) {
// The connector attaches at start's X unless the label's center lies right of the midpoint of
// start and end; in that case it moves to end's X. Y always stays at start.Y. Example: with
// start.X 10, end.X 50 and a label center of 35, the midpoint is 30, so the connector goes to (50,
// start.Y).
float labelCenter = label.bepg().aoec.X+label.bepg().aoec.Width/2f;
middle = (start.X+end.X)/2f;
System.Drawing.PointF connectorPoint = new System.Drawing.PointF(start.X, start.Y);
if (labelCenter > middle) {
connectorPoint.X = end.X;
}
DataLabelRenderer.DrawConnector(context, series.aqgf(), label.bepg().aoec, connectorPoint, 4f, System.Drawing.RectangleF.Empty, 0);
}
}
}
/// <summary>
/// Places each label 4 pixels to the right of its anchor, centered vertically. Items are {series
/// index, point index, anchor, connector PointF}.
/// </summary>
internal static void PlaceLabelsRight(RenderContext context, ChartTitle chart, System.Collections.ArrayList items) {
DataLabel3 label = null;
FormatConditionList seriesList = chart.GetCanvas();
for (int index = 0; index < items.Count; index++) {
object[] item = (object[])items[index];
int seriesIndex;
int pointIndex;
ChartSeriesNode series;
bool hidden;
System.Drawing.PointF connectorPoint;
seriesIndex = (int)item[0];
pointIndex = (int)item[1];
System.Drawing.PointF anchor = (System.Drawing.PointF)item[2];
connectorPoint = (System.Drawing.PointF)item[3];
series = seriesList.GetConditionAt(seriesIndex);
label = series.GetSeriesCollection().opb(pointIndex).GetLabel2();
DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
System.Drawing.SizeF size = DataLabelRenderer.MeasureLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, (int)chart.GetHeaderText().alqv(), index);
float left = anchor.X+4f;
float top = anchor.Y-size.Height/2f;
label.bepg().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt(left), DrawingUtils.RoundToInt(top), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
label.bepg().aebx();
DataLabelRenderer.DrawLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, label.bepg().aoec);
hidden = (label.bepg().aoez()&&label.bepg().aofa());
if (series.aqgd()&&!hidden) {
DataLabelRenderer.DrawConnector(context, series.aqgf(), label.bepg().aoec, connectorPoint, 4f, System.Drawing.RectangleF.Empty, 0);
}
}
}
/// <summary>
/// Mirror of PlaceLabelsRight: the label's right edge sits 4 pixels left of the anchor, so left =
/// anchor.X - width - 4.
/// </summary>
internal static void PlaceLabelsLeft(RenderContext context, ChartTitle chart, System.Collections.ArrayList items) {
DataLabel3 label = null;
FormatConditionList seriesList = chart.GetCanvas();
for (int index = 0; index < items.Count; index++) {
object[] item = (object[])items[index];
int seriesIndex;
int pointIndex;
ChartSeriesNode series;
float left, top;
bool hidden;
seriesIndex = (int)item[0];
pointIndex = (int)item[1];
System.Drawing.PointF anchor = (System.Drawing.PointF)item[2];
System.Drawing.PointF connectorPoint = (System.Drawing.PointF)item[3];
series = seriesList.GetConditionAt(seriesIndex);
label = series.GetSeriesCollection().opb(pointIndex).GetLabel2();
DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
System.Drawing.SizeF size = DataLabelRenderer.MeasureLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, (int)chart.GetHeaderText().alqv(), index);
left = anchor.X-size.Width-4f;
top = anchor.Y-size.Height/2f;
label.bepg().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt(left), DrawingUtils.RoundToInt(top), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
label.bepg().aebx();
DataLabelRenderer.DrawLabel(context, chart.GetPrimaryAxis(), seriesList, seriesIndex, pointIndex, label.bepg().aoec);
hidden = (label.bepg().aoez()&&label.bepg().aofa());
if (series.aqgd()&&!hidden) {
DataLabelRenderer.DrawConnector(context, series.aqgf(), label.bepg().aoec, connectorPoint, 4f, System.Drawing.RectangleF.Empty, 0);
}
}
}
/// <summary>
/// Chooses the fraction of a bar or cylinder that is drawn, from the series kind and the stacking
/// state, and then hands it to BuildBlockOutline or DrawRingSegments. Both ratios start at 1,
/// meaning the full shape. Kinds other than the six handled draw nothing. defaultRatio is used
/// whenever the element's margin is exactly zero.
/// </summary>
private static void DrawScaledSeries(RenderContext context, ChartElement3 element, ChartTitle chart, float top, float offsetY, float left, float width, float depth, double value, ref double defaultRatio) {
ChartSeriesNode series;
double startRatio;
double endRatio;
series = element.GetSource().opb();
SeriesKind2 kind = series.GetMarkerStyle();
startRatio = 1d;
endRatio = 1d;
if (kind == SeriesKind2.Bar) {
BuildBlockOutline(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
else if (kind == SeriesKind2.StackedBar) {
// When aqhb() holds, the ratios are measured against the sum of same-signed values, less a base
// value. That base value comes from the chart caption when the sign pattern of the sorted series
// list is 1 (bsla) or 2 (bskw), and is 0 otherwise.
if (series.aqhb()) {
System.Collections.ArrayList sorted = chart.GetCanvas().GetSortedCopy();
ChartSeriesNode first = (ChartSeriesNode)sorted[0];
int pattern = AxisTickCalculator.GetSignPattern(sorted);
double baseValue = 0d;
double positiveSum, negativeSum;
if (pattern == 1) {
baseValue = chart.GetCaption().bsla();
}
else if (pattern == 2) {
baseValue = chart.GetCaption().bskw();
}
SumSeriesSigns(series.GetDisplayOptions(), element.GetIndex(), out positiveSum, out negativeSum);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
double shifted = element.GetMargin();
// Only the first series of the sorted copy has the base value taken off its margin, so the base is
// counted once per stack.
if (object.ReferenceEquals(series, first)) {
shifted-=baseValue;
}
if (positiveSum == 0d) {
startRatio = 1d;
}
else {
// Example with positiveSum 10, baseValue 0, value 6 and margin 2: startRatio = (10-6)/10 = 0.4 and
// endRatio = (10-(6-2))/10 = 0.6. A zero sum falls back to 1 rather than dividing by zero.
startRatio = (positiveSum-value)/(positiveSum-baseValue);
}
if (positiveSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (positiveSum-(value-shifted))/(positiveSum-baseValue);
}
}
else {
// Negative margins use the sum of negative values. That sum is zero or below, so both numerator
// and denominator are built the same way as on the positive side.
double shifted = element.GetMargin();
if (object.ReferenceEquals(series, first)) {
shifted-=baseValue;
}
if (negativeSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (negativeSum-value)/(negativeSum-baseValue);
}
if (negativeSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (negativeSum-(value-shifted))/(negativeSum-baseValue);
}
}
}
else if (series.aqhe()) {
double positiveSum, negativeSum;
SumSeriesSigns(series.GetDisplayOptions(), element.GetIndex(), out positiveSum, out negativeSum);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (positiveSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (positiveSum-value)/positiveSum;
}
if (positiveSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (positiveSum-(value-element.GetMargin()))/positiveSum;
}
}
else {
if (negativeSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (negativeSum-value)/negativeSum;
}
if (negativeSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (negativeSum-(value-element.GetMargin()))/negativeSum;
}
}
}
else {
// Neither aqhb() nor aqhe() holds, so the start ratio drops to 0 while endRatio stays 1.
startRatio = 0d;
}
BuildBlockOutline(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
else if (kind == SeriesKind2.PercentStackedBar) {
if (series.aqhb()) {
double highest, lowest;
// The percent variant measures against the highest and lowest values that ComputeExtremes returns
// for this point index, instead of the signed sums.
ComputeExtremes(series.GetDisplayOptions(), element.GetIndex(), out highest, out lowest);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (highest == 0d) {
startRatio = 1d;
}
else {
startRatio = (highest-value)/highest;
}
if (highest == 0d) {
endRatio = 1d;
}
else {
endRatio = (highest-(value-element.GetMargin()))/highest;
}
}
else {
if (lowest == 0d) {
startRatio = 1d;
}
else {
startRatio = (lowest-value)/lowest;
}
if (lowest == 0d) {
endRatio = 1d;
}
else {
endRatio = (lowest-(value-element.GetMargin()))/lowest;
}
}
}
else if (series.aqhe()) {
double positiveSum, negativeSum;
SumSeriesSigns(series.GetDisplayOptions(), element.GetIndex(), out positiveSum, out negativeSum);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (positiveSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (positiveSum-value)/positiveSum;
}
if (positiveSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (positiveSum-(value-element.GetMargin()))/positiveSum;
}
}
else {
if (negativeSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (negativeSum-value)/negativeSum;
}
if (negativeSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (negativeSum-(value-element.GetMargin()))/negativeSum;
}
}
}
else {
// With no stacking flag, the start ratio comes from ComputeOverflowRatio, which measures this
// value against the largest extent on its side of the axis baseline.
startRatio = ComputeOverflowRatio(element);
endRatio = 1d;
}
BuildBlockOutline(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
else if (kind == SeriesKind2.Cylinder) {
// Plain cylinders always get both ratios at 1.
DrawRingSegments(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
else if (kind == SeriesKind2.StackedCylinder) {
// Stacked cylinders treat aqhb() and aqhe() alike, and neither applies a base value, unlike
// stacked bars.
if (series.aqhb() || series.aqhe()) {
double positiveSum, negativeSum;
SumSeriesSigns(series.GetDisplayOptions(), element.GetIndex(), out positiveSum, out negativeSum);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (positiveSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (positiveSum-value)/positiveSum;
}
if (positiveSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (positiveSum-(value-element.GetMargin()))/positiveSum;
}
}
else {
if (negativeSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (negativeSum-value)/negativeSum;
}
if (negativeSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (negativeSum-(value-element.GetMargin()))/negativeSum;
}
}
}
else {
startRatio = 0d;
}
DrawRingSegments(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
else if (kind == SeriesKind2.PercentStackedCylinder) {
if (series.aqhb()) {
double highest, lowest;
ComputeExtremes(series.GetDisplayOptions(), element.GetIndex(), out highest, out lowest);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (highest == 0d) {
startRatio = 1d;
}
else {
startRatio = (highest-value)/highest;
}
if (highest == 0d) {
endRatio = 1d;
}
else {
endRatio = (highest-(value-element.GetMargin()))/highest;
}
}
else {
if (lowest == 0d) {
startRatio = 1d;
}
else {
startRatio = (lowest-value)/lowest;
}
if (lowest == 0d) {
endRatio = 1d;
}
else {
endRatio = (lowest-(value-element.GetMargin()))/lowest;
}
}
}
else if (series.aqhe()) {
double positiveSum, negativeSum;
SumSeriesSigns(series.GetDisplayOptions(), element.GetIndex(), out positiveSum, out negativeSum);
if (element.GetMargin() == 0d) {
startRatio = defaultRatio;
endRatio = defaultRatio;
}
else if (element.GetMargin() > 0d) {
if (positiveSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (positiveSum-value)/positiveSum;
}
if (positiveSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (positiveSum-(value-element.GetMargin()))/positiveSum;
}
}
else {
if (negativeSum == 0d) {
startRatio = 1d;
}
else {
startRatio = (negativeSum-value)/negativeSum;
}
if (negativeSum == 0d) {
endRatio = 1d;
}
else {
endRatio = (negativeSum-(value-element.GetMargin()))/negativeSum;
}
}
}
else {
startRatio = ComputeOverflowRatio(element);
endRatio = 1d;
}
DrawRingSegments(context, element, chart, top, offsetY, left, width, depth, (float)startRatio, (float)endRatio);
}
}
/// <summary>
/// Builds a four-corner box projected for the chart's rotation and gap angles and returns one
/// corner. The box is horizontally centered at alqt() + alqv()/2 and vertically at y. Corners 0 and
/// 1 form the front edge, width apart; corners 2 and 3 form the back edge. Example: width 10, depth
/// 4, rotation 30 gives shiftX = 4*sin 30° = 2, so corner 0 is at center-6, corner 1 at center+4,
/// corner 2 at center+6 and corner 3 at center-4.
/// </summary>
internal static System.Drawing.PointF RotatedCornerPoint(ChartTitle chart, float y, float width, float depth, int corner) {
System.Drawing.PointF center = new System.Drawing.PointF(chart.GetHeaderText().alqt()+chart.GetHeaderText().alqv()/2f, y);
System.Drawing.PointF[] corners = new System.Drawing.PointF[4];
DrawingUtils.ProcessPoints(corners);
// rotation % 180 keeps the sine non-negative for rotations from 0 to 359. The direction of the
// back edge is then chosen by the half-turn test below.
float shiftX = depth*(float)System.Math.Sin(chart.GetRotation()%180*3.141592653589793/180);
float shiftY = depth*(float)System.Math.Sin(chart.GetGap()*3.141592653589793/180);
if (chart.GetRotation()%360 < 180) {
corners[0].X = center.X-(width+shiftX)/2f;
corners[1].X = corners[0].X+width;
corners[2].X = corners[1].X+shiftX;
corners[3].X = corners[0].X+shiftX;
}
else {
// From 180 degrees of rotation on, the back edge is shifted left instead of right. Corner 0 is
// recomputed so the front-and-back span stays centered.
corners[0].X = center.X-(width-shiftX)/2f;
corners[1].X = corners[0].X+width;
corners[2].X = corners[1].X-shiftX;
corners[3].X = corners[0].X-shiftX;
}
// The front corners sit shiftY/2 below y and the back corners shiftY/2 above it. Any corner is
// therefore half of the passed depth away from the center row, and callers double their distances
// for this reason.
corners[0].Y = center.Y+shiftY/2f;
corners[1].Y = corners[0].Y;
corners[2].Y = corners[1].Y-shiftY;
corners[3].Y = corners[2].Y;
return corners[corner];
}
/// <summary>
/// Returns two points on the same side of a category band, one depth apart: edges[0] at the outer
/// face and edges[1] at the inner face. slot is the per-category share of alqw(), gap is margin
/// percent of depth, and count/2 splits the bands into front and back halves.
/// </summary>
internal static System.Drawing.PointF[] ComputeBandEdgePoints(RenderContext context, ChartTitle chart, float top, float offsetY, float position, float depth, int index, int count) {
float offset, span;
System.Drawing.PointF[] edges = new System.Drawing.PointF[2];
DrawingUtils.ProcessPoints(edges);
float gap = depth*chart.GetMargin()/100f;
float center = chart.GetHeaderText().alqy();
ChartAxisScale axis = chart.GetCategoryAxis();
float slot = chart.GetHeaderText().alqw()/count;
float half = count/2f;
// When bskq() is true, the index is reversed and the front branch is never taken, so every band
// uses the back corners.
if (axis.bskq()) {
index = count+1-index;
}
if (index <= half && !axis.bskq()) {
// Example: count 4, index 1, slot 20, gap 2, depth 5 gives half 2 and offset ((2-1)*20+1+5)*2 =
// 52. edges[1] then uses 42.
offset = ((half-index)*slot+gap/2f+depth)*2f;
if (position <= center) {
span = 2f*(center-position);
edges[0] = RotatedCornerPoint(chart, top+offsetY, span, offset, 0);
offset-=depth*2f;
edges[1] = RotatedCornerPoint(chart, top+offsetY, span, offset, 0);
}
else {
span = 2f*(position-center);
edges[0] = RotatedCornerPoint(chart, top+offsetY, span, offset, 1);
offset-=depth*2f;
edges[1] = RotatedCornerPoint(chart, top+offsetY, span, offset, 1);
}
}
else {
offset = ((index-half)*slot-gap/2f-depth)*2f;
if (position <= center) {
span = 2f*(center-position);
edges[0] = RotatedCornerPoint(chart, top+offsetY, span, offset, 3);
offset+=depth*2f;
edges[1] = RotatedCornerPoint(chart, top+offsetY, span, offset, 3);
}
else {
span = 2f*(position-center);
edges[0] = RotatedCornerPoint(chart, top+offsetY, span, offset, 2);
offset+=depth*2f;
edges[1] = RotatedCornerPoint(chart, top+offsetY, span, offset, 2);
}
}
return edges;
}
/// <summary>
/// Routes bar and cylinder kinds to the flat or round area builder. The plain kinds pass ratio 1
/// and the stacked kinds pass ratio 0. Other kinds add no points and draw nothing.
/// </summary>
private static void DispatchSeriesFill(RenderContext context, ChartElement3 element, ChartTitle chart, float top, float offsetY, float left, float width, float depth, int index, int count) {
ChartSeriesNode series = element.GetSource().opb();
SeriesKind2 kind = series.GetMarkerStyle();
if (kind == SeriesKind2.Bar) {
BuildSeriesArea(context, element, chart, top, offsetY, left, width, depth, index, count, 1f);
}
else if (kind == SeriesKind2.Cylinder) {
BuildRadialArea(context, element, chart, top, offsetY, left, width, depth, index, count, 1f);
}
else if (kind == SeriesKind2.StackedBar) {
BuildSeriesArea(context, element, chart, top, offsetY, left, width, depth, index, count, 0f);
}
else if (kind == SeriesKind2.StackedCylinder) {
BuildRadialArea(context, element, chart, top, offsetY, left, width, depth, index, count, 0f);
}
}
/// <summary>
/// Computes eight points for one face of a bar and shades them. Points 0–3 are the full outline at
/// the row top, and they are added to GetPoints. Points 4–7 are a copy shrunk around the center by
/// ratio and lowered by offsetY, and they are added to GetLabels. Ratio 1 makes the inner copy
/// match the outline; ratio 0 collapses it to the band's center in both width and depth.
/// </summary>
private static void BuildSeriesArea(RenderContext context, ChartElement3 element, ChartTitle chart, float top, float offsetY, float left, float width, float depth, int index, int count, float ratio) {
float offset;
System.Drawing.PointF[] points;
int side;
bool front;
float span, center;
int step;
int nearCorner, farCorner;
System.Drawing.PointF corner;
float gap = depth*chart.GetMargin()/100f;
points = new System.Drawing.PointF[8];
DrawingUtils.ProcessPoints(points);
center = chart.GetHeaderText().alqy();
ChartAxisScale axis = chart.GetCategoryAxis();
float start = left;
// scaledStart centers the shrunk edge within the full width. With left 0, width 20 and ratio 0.5,
// it spans 5 to 15.
float scaledStart = left+width*(1f-ratio)/2f;
float slot = chart.GetHeaderText().alqw()/count;
float half = count/2f;
if (axis.bskq()) {
index = count+1-index;
}
front = false;
if (index <= half && !axis.bskq()) {
front = true;
}
// The formula is negated for front bands, which gives the same offset as the front branch of
// ComputeBandEdgePoints.
offset = ((index-half)*slot-gap/2f-depth)*2f;
if (front) {
offset = -offset;
nearCorner = 0;
farCorner = 1;
}
else {
nearCorner = 3;
farCorner = 2;
}
// step is 3 on the first pass and 1 on the second. The left edge fills slots 0 and 3 and the right
// edge fills 1 and 2, so 0-1-2-3 runs around the quadrilateral.
step = 3;
corner = System.Drawing.PointF.Empty;
for (side = 0; side < 2; side++) {
if (start <= center) {
span = 2f*(center-start);
points[side] = RotatedCornerPoint(chart, top, span, offset, nearCorner);
if (front) {
offset-=depth*2f;
}
else {
offset+=depth*2f;
}
points[side+step] = RotatedCornerPoint(chart, top, span, offset, nearCorner);
}
else {
span = 2f*(start-center);
points[side] = RotatedCornerPoint(chart, top, span, offset, farCorner);
if (front) {
offset-=depth*2f;
}
else {
offset+=depth*2f;
}
points[side+step] = RotatedCornerPoint(chart, top, span, offset, farCorner);
}
// offset was moved by the outer step, so it is rebuilt before the inner points are placed, and
// rebuilt again at the end of each pass.
offset = ((index-half)*slot-gap/2f-depth)*2f;
if (front) {
offset = -offset;
}
if (scaledStart <= center) {
span = 2f*(center-scaledStart);
corner = RotatedCornerPoint(chart, top, span, OffsetAngle(offset, front, depth, ratio), nearCorner);
points[side+4].X = corner.X;
points[side+4].Y = corner.Y+offsetY;
// Only ratio 1 moves to the far face. Otherwise both inner points use the same offset, and
// OffsetAngle pulls it toward the center by depth*(1-ratio).
if (ratio == 1f) {
if (front) {
offset-=depth*2f;
}
else {
offset+=depth*2f;
}
}
corner = RotatedCornerPoint(chart, top, span, OffsetAngle(offset, front, depth, ratio), nearCorner);
points[side+step+4].X = corner.X;
points[side+step+4].Y = corner.Y+offsetY;
}
else {
span = 2f*(scaledStart-center);
corner = RotatedCornerPoint(chart, top, span, OffsetAngle(offset, front, depth, ratio), farCorner);
points[side+4].X = corner.X;
points[side+4].Y = corner.Y+offsetY;
if (ratio == 1f) {
if (front) {
offset-=depth*2f;
}
else {
offset+=depth*2f;
}
}
corner = RotatedCornerPoint(chart, top, span, OffsetAngle(offset, front, depth, ratio), farCorner);
points[side+step+4].X = corner.X;
points[side+step+4].Y = corner.Y+offsetY;
}
step = 1;
start+=width;
scaledStart+=width*ratio;
offset = ((index-half)*slot-gap/2f-depth)*2f;
if (front) {
offset = -offset;
}
}
element.GetPoints().Add(new System.Drawing.PointF(points[0].X, points[0].Y));
element.GetPoints().Add(new System.Drawing.PointF(points[1].X, points[1].Y));
element.GetPoints().Add(new System.Drawing.PointF(points[2].X, points[2].Y));
element.GetPoints().Add(new System.Drawing.PointF(points[3].X, points[3].Y));
element.GetLabels().Add(new System.Drawing.PointF(points[4].X, points[4].Y));
element.GetLabels().Add(new System.Drawing.PointF(points[5].X, points[5].Y));
element.GetLabels().Add(new System.Drawing.PointF(points[6].X, points[6].Y));
element.GetLabels().Add(new System.Drawing.PointF(points[7].X, points[7].Y));
DrawFaceShading(context, chart, element, points, offsetY);
}
/// <summary>
/// Traces a cylinder's outer ellipse and an inner ellipse scaled by ratio, one degree at a time,
/// keyed by angle in hashtables. The outer ring goes to GetLabels and the inner ring, lowered by
/// offsetY, goes to GetPoints. The depth term here is depth/2, so the band offset aims at the
/// band's center line rather than a face.
/// </summary>
private static void BuildRadialArea(RenderContext context, ChartElement3 element, ChartTitle chart, float top, float offsetY, float left, float width, float depth, int index, int count, float ratio) {
int angle;
System.Collections.Hashtable outer;
System.Collections.Hashtable inner;
bool front;
float span;
float offset;
float rise;
float x;
float center = chart.GetHeaderText().alqy();
outer = new System.Collections.Hashtable();
inner = new System.Collections.Hashtable();
int nearCorner, farCorner, key;
double radians;
float middle = left+width/2f;
ChartAxisScale axis;
float half;
float gap = depth*chart.GetMargin()/100f;
axis = chart.GetCategoryAxis();
float slot = chart.GetHeaderText().alqw()/count;
half = count/2f;
if (axis.bskq()) {
index = count+1-index;
}
front = false;
if (index <= half && !axis.bskq()) {
front = true;
}
offset = ((index-half)*slot-gap/2f-depth/2f)*2f;
if (front) {
offset = -offset;
nearCorner = 0;
farCorner = 1;
}
else {
nearCorner = 3;
farCorner = 2;
}
// Each angle from 0 to 180 also fills its mirror, 360-angle. The ContainsKey checks stop angle 180
// from being added twice; at angle 0 the keys 0 and 360 are both stored.
for (angle = 0; angle <= 180; angle++) {
radians = angle*3.141592653589793/180;
rise = (float)(depth*System.Math.Sin(radians));
x = (float)(middle+width/2f*System.Math.Cos(radians));
if (x <= center) {
span = 2f*(center-x);
if (!outer.ContainsKey(360-angle)) {
outer.Add(360-angle, RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(360-angle, front, offset, rise), nearCorner));
}
if (!outer.ContainsKey(angle)) {
outer.Add(angle, RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(angle, front, offset, rise), nearCorner));
}
}
else {
span = 2f*(x-center);
if (!outer.ContainsKey(360-angle)) {
outer.Add(360-angle, RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(360-angle, front, offset, rise), farCorner));
}
if (!outer.ContainsKey(angle)) {
outer.Add(angle, RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(angle, front, offset, rise), farCorner));
}
}
// The inner ring uses the same center but scales both the half-width and the depth swing by ratio.
// Ratio 0 collapses it to a single point.
x = (float)(middle+width/2f*ratio*System.Math.Cos(radians));
rise = (float)(depth*ratio*System.Math.Sin(radians));
if (x <= center) {
span = 2f*(center-x);
if (!inner.ContainsKey(360-angle)) {
System.Drawing.PointF mirrored = RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(360-angle, front, offset, rise), nearCorner);
mirrored.Y+=offsetY;
inner.Add(360-angle, mirrored);
}
if (!inner.ContainsKey(angle)) {
System.Drawing.PointF point = RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(angle, front, offset, rise), nearCorner);
point.Y+=offsetY;
inner.Add(angle, point);
}
}
else {
span = 2f*(x-center);
if (!inner.ContainsKey(360-angle)) {
System.Drawing.PointF mirrored = RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(360-angle, front, offset, rise), farCorner);
mirrored.Y+=offsetY;
inner.Add(360-angle, mirrored);
}
if (!inner.ContainsKey(angle)) {
System.Drawing.PointF point = RotatedCornerPoint(chart, top, span, OffsetByHalfTurn(angle, front, offset, rise), farCorner);
point.Y+=offsetY;
inner.Add(angle, point);
}
}
}
// Only keys 0–359 are copied, so the duplicate at 360 is left out. The order is the same for both
// rings.
for (key = 0; key < 360; key++) {
element.GetLabels().Add(outer[key]);
element.GetPoints().Add(inner[key]);
}
DrawRingCurves(context, element, outer, inner, offsetY, 180, 360, 0);
}
/// <summary>
/// Adds or removes delta from the band offset according to the half-turn. Front bands reach this
/// with an already negated offset, so their sign choice is flipped as well.
/// </summary>
private static float OffsetByHalfTurn(int angle, bool front, float offset, float delta) {
if (front) {
if (angle <= 180) {
return offset-delta;
}
else {
return offset+delta;
}
}
else {
if (angle <= 180) {
return offset+delta;
}
else {
return offset-delta;
}
}
}
/// <summary>
/// Moves offset toward the band's center by depth*(1-ratio). Example: front, offset 40, depth 10,
/// ratio 0.5 gives 35.
/// </summary>
private static float OffsetAngle(float offset, bool front, float depth, float ratio) {
if (front) {
depth = depth*(1f-ratio);
offset-=depth;
}
else {
depth = depth*(1f-ratio);
offset+=depth;
}
return offset;
}
/// <summary>
/// Each non-null entry in bands is an object[] holding {ChartElement3, PointF[]}. Every point is
/// first added to its element, even when the chart is clipped and nothing is drawn.
/// </summary>
private static void DrawPolygonSeries(RenderContext context, ChartTitle chart, System.Collections.IList bands) {
int first, bandIndex, next, pointIndex;
System.Drawing.PointF[] previous;
object[] entry;
ChartElement3 element;
System.Drawing.PointF[] points;
for (bandIndex = 0; bandIndex < bands.Count; bandIndex++) {
if (bands[bandIndex] != null) {
entry = (object[])bands[bandIndex];
element = (ChartElement3)entry[0];
if (element != null) {
points = (System.Drawing.PointF[])entry[1];
for (pointIndex = 0; pointIndex < points.Length; pointIndex++) {
element.GetPoints().Add(points[pointIndex]);
}
}
}
}
if (chart.IsClipped2()) {
return;
}
System.Drawing.PointF[] current;
System.Drawing.Drawing2D.GraphicsState state = context.Save();
context.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
// A band is filled between each pair of consecutive non-null entries. A null entry resets
// previous, which breaks the chain so no band spans the gap.
if (bands.Count > 1) {
previous = null;
first = 0;
for (; first < bands.Count; first++) {
if (bands[first] != null) {
previous = (System.Drawing.PointF[])((object[])bands[first])[1];
// break skips the loop's own increment, so first is advanced by hand and the drawing loop starts
// after the band that was taken as previous.
first++;
break;
}
}
for (next = first; next < bands.Count; next++) {
if (bands[next] != null) {
object[] band = (object[])bands[next];
ChartElement3 bandElement = (ChartElement3)band[0];
current = (System.Drawing.PointF[])band[1];
FillSeriesBand(context, chart, bandElement, previous, current);
previous = current;
}
else {
previous = null;
}
}
}
context.RestoreState(state);
}
/// <summary>
/// Fills and outlines the quadrilateral previous[0], current[0], current[1], previous[1]. Each
/// array needs at least two points, and any null input draws nothing.
/// </summary>
private static void FillSeriesBand(RenderContext context, ChartTitle chart, ChartElement3 element, System.Drawing.PointF[] previous, System.Drawing.PointF[] current) {
if (previous == null || current == null || element == null) {
return;
}
System.Drawing.Drawing2D.GraphicsPath path;
System.Drawing.Brush brush;
BrushFactory3 brushFactory = element.GetLineFormat();
path = new System.Drawing.Drawing2D.GraphicsPath();
path.AddPolygon(new System.Drawing.PointF[] { previous[0], current[0], current[1], previous[1]});
path.CloseAllFigures();
brush = null;
// When the second points share an X or Y, no slope can be taken, and the brush is built from the
// path alone.
if (previous[1].X == current[1].X || previous[1].Y == current[1].Y) {
brush = brushFactory.bxdw(path);
}
else {
float origin = 0f;
// This line runs through previous[1] and current[1] with Y negated. Example: (0,10) and (10,20)
// give slope -1 and intercept -10. For current[0] = (10,5), pointY -5 is greater than lineY -20,
// so the 0.6 brush is used. In screen terms, current[0] lies above that line.
float slope = (origin-previous[1].Y-(origin-current[1].Y))/(previous[1].X-current[1].X);
float pointY, lineY;
float intercept;
intercept = origin-current[1].Y-slope*current[1].X;
pointY = origin-current[0].Y;
lineY = slope*current[0].X+intercept;
// Below the line, the brush value depends on rotation: 0.95 for rotations strictly between 0 and
// 180, and 0.75 otherwise.
if (chart.GetRotation() > 0 && chart.GetRotation() < 180) {
if (pointY > lineY) {
brush = brushFactory.bxdw(path, 0.6f, BrushWrapMode.Tile);
}
else {
brush = brushFactory.bxdw(path, 0.95f, BrushWrapMode.Tile);
}
}
else {
if (pointY > lineY) {
brush = brushFactory.bxdw(path, 0.6f, BrushWrapMode.Tile);
}
else {
brush = brushFactory.bxdw(path, 0.75f, BrushWrapMode.Tile);
}
}
}
context.FillPath(brush, path);
LinePen pen = element.GetFillFormat().axff(path);
context.DrawLine(pen, previous[0], current[0]);
context.DrawLine(pen, current[0], current[1]);
context.DrawLine(pen, current[1], previous[1]);
context.DrawLine(pen, previous[1], previous[0]);
brush.Dispose();
pen.Dispose();
path.Dispose();
}
/// <summary>
/// Like SliceEdgePoint, but it also places the point within its category band. The per-sector inset
/// (0, depth/2 or depth) pulls the point from the band's outer face toward its inner face; it is
/// subtracted in the front branch and added in the back branch. The point is not lowered to a
/// mid-height.
/// </summary>
private static System.Drawing.PointF ComputeLabelPoint(ChartTitle chart, float top, float offsetY, float position, float width, float depth, int index, int count, bool unused) {
float shift, inset, span, center, offset;
System.Drawing.PointF point;
float half;
ChartAxisScale axis;
float gap, slot;
int sector = chart.GetRotation()/45;
shift = 0f;
inset = 0f;
switch (sector) {
case 0:
case 8:
shift = width/2f;
break;
case 1:
shift = width;
inset = depth/2f;
break;
case 2:
shift = width;
inset = depth/2f;
break;
case 3:
shift = width/2f;
inset = depth;
break;
case 4:
shift = width/2f;
inset = depth;
break;
case 5:
shift = 0f;
inset = depth/2f;
break;
case 6:
shift = 0f;
inset = depth/2f;
break;
case 7:
shift = width/2f;
break;
}
center = chart.GetHeaderText().alqy();
position+=shift;
axis = chart.GetCategoryAxis();
gap = depth*chart.GetMargin()/100f;
slot = chart.GetHeaderText().alqw()/count;
half = count/2f;
if (axis.bskq()) {
index = count+1-index;
}
if (index <= half && !axis.bskq()) {
// Same band offset as ComputeBandEdgePoints. With inset equal to depth, the point lands on the
// inner face.
offset = ((half-index)*slot+gap/2f+depth-inset)*2f;
if (position <= center) {
span = 2f*(center-position);
point = RotatedCornerPoint(chart, top+offsetY, span, offset, 0);
}
else {
span = 2f*(position-center);
point = RotatedCornerPoint(chart, top+offsetY, span, offset, 1);
}
}
else {
offset = ((index-half)*slot-gap/2f-depth+inset)*2f;
if (position <= center) {
span = 2f*(center-position);
point = RotatedCornerPoint(chart, top+offsetY, span, offset, 3);
}
else {
span = 2f*(position-center);
point = RotatedCornerPoint(chart, top+offsetY, span, offset, 2);
}
}
return point;
}
/// <summary>
/// Returns how far this element's scaled value is from the largest extent on its side of the axis
/// baseline, as a fraction. Every series is scanned at every point index of this element's source,
/// and null entries are skipped. Example: baseline 0, maxAbove 8 and a scaled value of 2 give
/// (8-2)/8 = 0.75.
/// </summary>
internal static double ComputeOverflowRatio(ChartElement3 element) {
double baseline, value;
double maxAbove = 0d;
double maxBelow = 0d;
int pointIndex, seriesIndex;
FormatConditionList seriesList;
ChartAxisScale axis = element.GetOwner().GetTitleAxis();
baseline = axis.vzj();
seriesList = element.GetOwner().GetCanvas();
seriesList.GetMaxFormulaCount();
ChartElement3 other;
for (pointIndex = 0; pointIndex < element.GetSource().Count; pointIndex++) {
for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++) {
other = seriesList.GetConditionAt(seriesIndex).GetSeriesCollection().opb(pointIndex);
if (other != null) {
value = other.GetMargin();
if (value > baseline && maxAbove < value-baseline) {
maxAbove = value-baseline;
}
if (value < baseline && maxBelow < baseline-value) {
maxBelow = baseline-value;
}
}
}
}
double scaled = axis.bsjs(element.GetMargin());
// The side is chosen from the raw margin, while the ratio uses bsjs() of it. A side with no values
// gives 1.
if (element.GetMargin() >= baseline) {
if (maxAbove != 0d) {
return (maxAbove-(scaled-baseline))/maxAbove;
}
else {
return 1d;
}
}
else {
if (maxBelow != 0d) {
return (maxBelow-(baseline-scaled))/maxBelow;
}
else {
return 1d;
}
}
}
/// <summary>
/// Adds the values of every series at pointIndex into separate positive and negative totals, and
/// zeros are ignored. Example: 3, -2, 5 and 0 give positiveSum 8 and negativeSum -2. negativeSum is
/// therefore never above zero.
/// </summary>
internal static void SumSeriesSigns(FormatConditionList seriesList, int pointIndex, out double positiveSum, out double negativeSum) {
positiveSum = 0d;
negativeSum = 0d;
for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++) {
double value = seriesList.GetConditionAt(seriesIndex).GetSeriesCollection()[pointIndex].GetMargin();
if (value > 0d) {
positiveSum+=value;
}
if (value < 0d) {
negativeSum+=value;
}
}
}
}
