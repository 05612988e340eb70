/// <summary>
/// Computes the size and placement of a 3D plot box from chart settings and a bounding rectangle,
/// then draws that box's shaded faces, gridlines and outline. LayoutLabels derives a
/// category-to-depth ratio and two candidate box sizes, then writes the chosen width, height, depth
/// and origin into the palette holder through alqt, alqv, alqu, alqr and alqs. DrawBar3D reads
/// alqy, alqu, alqv, alqw and alqx from that same holder to build eight corner points, appends them
/// to the holder's alqp list, and fills the faces that the octant of zte() selects. For each axis
/// it passes a six-point edge set to DrawAxisGridLines, which steps major and minor gridlines
/// across two adjoining faces. Chart types 45 and 48 make both entry points return before doing any
/// work.
/// </summary>
internal struct LabelLayout {
/// <summary>
/// Fits the box inside bounds by computing two candidate sizes, one limited mainly by the width and
/// one by the height, and keeping the one with the smaller height. The ratio of categories to box
/// depth feeds every formula. For example, 4 categories, 2 series, zsr() 150, zsq() 0 and zsp() 100
/// give ratio = 4 * (2 + 1.5) / (1 + 0) = 14.
/// </summary>
internal static void LayoutLabels(ChartContext2 chart, System.Drawing.Rectangle bounds, bool horizontal) {
// Skipped chart types and empty bounds return before anything is written, so the palette holder
// keeps whatever layout values it already had.
if (IsSkippedType(chart) || DrawingUtils.IsEmptyRectangle(bounds)) {
return;
}
double ratio;
int categoryCount;
double depthFactor;
double elevationSin;
double rotationSin;
double widthA;
double widthB;
double autoWidthA;
double autoWidthB;
double baseScale;
int angle;
double heightA;
double heightB;
int pointCount;
int seriesCount;
double autoHeightA;
double autoHeightB;
int octant;
float heightScale;
double scaleIncrement;
double seriesSpacing;
categoryCount = 0;
// pointCount comes from bzoj() and seriesCount from Count. The series count is only used by the
// non-stacked ratio formulas.
pointCount = chart.GetMeter().bzoj();
seriesCount = chart.GetMeter().Count;
bool isStacked = IsStackedType(chart.ztj());
// Stacked types place all series in one column, so they count as a single series.
if (isStacked) {
seriesCount = 1;
}
// For axis kind 2 the category count is the span from bsla() to bskw(), measured by DateDifference
// in the bskk() unit, rather than the point count.
if (chart.GetButtonA().bskl() == (AxisKind)2) {
// Category edge types (3, 4, 5 and 43) count one fewer category unless bski() or zsx() is set. In
// that case the count is clamped to at least 1, because ratio is later used as a divisor.
if (IsCategoryEdgeType(chart.ztj())) {
if (chart.GetButtonA().bski() || chart.zsx()) {
// The +1 counts both end values, so a span from unit 0 to unit 5 gives 6 categories.
categoryCount = AxisRenderer.DateDifference(chart.GetButtonA().bskk(), (int)chart.GetButtonA().bskw(), (int)chart.GetButtonA().bsla(), chart.ztr()) + 1;
} else {
categoryCount = AxisRenderer.DateDifference(chart.GetButtonA().bskk(), (int)chart.GetButtonA().bskw(), (int)chart.GetButtonA().bsla(), chart.ztr());
if (categoryCount == 0) {
categoryCount = 1;
}
}
} else {
categoryCount = AxisRenderer.DateDifference(chart.GetButtonA().bskk(), (int)chart.GetButtonA().bskw(), (int)chart.GetButtonA().bsla(), chart.ztr()) + 1;
}
} else {
if (IsCategoryEdgeType(chart.ztj())) {
if (chart.GetButtonA().bski() || chart.zsx()) {
categoryCount = pointCount;
} else {
// With 1 point this gives 0, which the check below raises back to 1.
categoryCount = pointCount - 1;
if (categoryCount == 0) {
categoryCount = 1;
}
}
} else {
categoryCount = pointCount;
}
}
ratio = 0;
// The three percentage settings are turned into fractions, so 150 becomes 1.5.
seriesSpacing = chart.zsr() / 100d;
scaleIncrement = chart.zsq() / 100d;
baseScale = chart.zsp() / 100d;
// Three ratio formulas apply. Stacked types use categories / baseScale. Non-compact types add the
// spacing between series groups and enlarge the scale by scaleIncrement. Compact types divide
// categories by seriesCount * baseScale.
if (isStacked) {
ratio = categoryCount / baseScale;
} else if (!IsCompactSeries(chart)) {
ratio = categoryCount * (seriesCount + seriesSpacing) / (baseScale + scaleIncrement * baseScale);
} else {
ratio = categoryCount / (seriesCount * baseScale);
}
// The absolute value keeps the vertical depth term positive for negative zss() values.
elevationSin = System.Math.Abs(System.Math.Sin(chart.zss() * System.Math.PI / 180));
// The zte() angle is folded into 0..45 degrees, so both 30 and 60 give 30 and 120 gives 30. Its
// sine therefore never exceeds sin 45 (about 0.707).
angle = chart.zte() % 90;
if (angle >= 45) {
angle = 90 - angle;
}
rotationSin = System.Math.Sin(angle * System.Math.PI / 180);
// Integer division splits zte() into 45-degree octants; for example 120 gives 2. Octants 0, 3, 4,
// 7 and 8 use one formula set and octants 1, 2, 5 and 6 use the other.
octant = chart.zte() / 45;
// When zsu() is set, the box keeps the aspect ratio of bounds and this branch returns early.
// Otherwise the code below uses the zst() percentage as a depth factor.
if (chart.zsu()) {
heightScale = 1;
// With a single series, types 17, 27, 34 and 56 have their height scaled down to 0.67.
if (chart.GetMeter().Count == 1) {
if (chart.ztj() == (ChartType2)17 || chart.ztj() == (ChartType2)27 || chart.ztj() == (ChartType2)34 || chart.ztj() == (ChartType2)56) {
heightScale = 0.67f;
}
}
autoWidthA = 0;
autoHeightA = 0;
autoWidthB = 0;
autoHeightB = 0;
switch (octant) {
case 0:
case 3:
case 4:
case 7:
case 8:
if (!horizontal) {
// Example: bounds 400x300, ratio 14, rotationSin 0.5 and elevationSin 0.342. Then autoWidthA = 400
// / (1 + 0.5/14) ≈ 386.2 and autoWidthB = 120000 / (400*0.342/14 + 300) ≈ 387.4.
autoWidthA = bounds.Width / (1 + rotationSin / ratio);
autoWidthB = bounds.Height * bounds.Width / (bounds.Width * elevationSin / ratio + bounds.Height);
} else {
autoWidthA = bounds.Width * bounds.Width / (bounds.Height * rotationSin / ratio + bounds.Width);
autoWidthB = bounds.Width / (1 + elevationSin / ratio);
}
break;
case 1:
case 2:
case 5:
case 6:
// In these octants ratio divides only the unit term, so the rotation term weighs fully against the
// width.
autoWidthA = bounds.Width / (1 / ratio + rotationSin);
autoWidthB = bounds.Height * bounds.Width / (bounds.Width * elevationSin + bounds.Height);
break;
}
// Each height follows from its width by the aspect of bounds. With the numbers above this gives
// 289.7 and 290.5.
autoHeightA = autoWidthA * bounds.Height / bounds.Width;
autoHeightB = autoWidthB * bounds.Height / bounds.Width;
// Because both candidates share one aspect ratio, the smaller height also means the smaller width.
// Keeping it honours whichever constraint is tighter; in the example candidate A, 386.2 by 289.7,
// is chosen.
if (autoHeightA < autoHeightB) {
chart.GetPaletteHolder().alqt((float)autoWidthA);
chart.GetPaletteHolder().alqv((float)autoHeightA);
} else {
chart.GetPaletteHolder().alqt((float)autoWidthB);
chart.GetPaletteHolder().alqv((float)autoHeightB);
}
// alqv is overwritten from alqx() scaled by heightScale, so the value stored just above for alqv
// does not survive this line directly.
chart.GetPaletteHolder().alqv(chart.GetPaletteHolder().alqx() * heightScale);
// alqu is one span divided by ratio: alqv() for vertical layouts and alqx() for horizontal ones.
chart.GetPaletteHolder().alqu(!horizontal ? (float)(chart.GetPaletteHolder().alqv() / ratio) : (float)(chart.GetPaletteHolder().alqx() / ratio));
// alqr centres an alqv()-wide span in bounds; with X 0, width 400 and alqv 300 it becomes 50. alqs
// places the bottom edge so that an alqx()-high span is centred vertically.
chart.GetPaletteHolder().alqr(bounds.X + (bounds.Width - chart.GetPaletteHolder().alqv()) / 2);
chart.GetPaletteHolder().alqs(bounds.Y + bounds.Height - (bounds.Height - chart.GetPaletteHolder().alqx()) / 2);
return;
}
// This path takes box depth from the zst() percentage instead of deriving it from the aspect of
// bounds.
depthFactor = chart.zst() / 100d;
if (chart.GetMeter().Count == 1) {
if (chart.ztj() == (ChartType2)17 || chart.ztj() == (ChartType2)27 || chart.ztj() == (ChartType2)34 || chart.ztj() == (ChartType2)56) {
// This is the same single-series reduction for types 17, 27, 34 and 56 as in the zsu() branch,
// applied here to depth.
depthFactor *= 0.67f;
}
}
widthA = 0;
heightA = 0;
widthB = 0;
heightB = 0;
switch (octant) {
case 0:
case 3:
case 4:
case 7:
case 8:
if (!horizontal) {
// Example with depthFactor 1 and the numbers above: widthA = 400 / (1 + 0.5/14) ≈ 386.2 and widthB
// = 300 / (1 + 0.342/14) ≈ 292.9.
widthA = bounds.Width / (1 + rotationSin / ratio);
widthB = bounds.Height / (depthFactor + elevationSin / ratio);
} else {
// In horizontal layouts depthFactor divides the rotation term and multiplies widthB, which
// reverses its effect compared with the vertical formulas.
widthA = bounds.Width / (1 + rotationSin / ratio / depthFactor);
widthB = bounds.Height * depthFactor / (1 + elevationSin / ratio);
}
break;
case 1:
case 2:
case 5:
case 6:
widthA = bounds.Width / (1 / ratio + rotationSin);
widthB = bounds.Height / (elevationSin + depthFactor);
break;
}
// Heights follow from widths by multiplying by depthFactor in vertical layouts and dividing in
// horizontal ones. In the example the heights are 386.2 and 292.9, so candidate B is kept.
if (!horizontal) {
heightA = widthA * depthFactor;
heightB = widthB * depthFactor;
} else {
heightA = widthA / depthFactor;
heightB = widthB / depthFactor;
}
if (heightA < heightB) {
chart.GetPaletteHolder().alqt((float)widthA);
chart.GetPaletteHolder().alqv((float)heightA);
} else {
chart.GetPaletteHolder().alqt((float)widthB);
chart.GetPaletteHolder().alqv((float)heightB);
}
// These three lines store alqu, alqr and alqs exactly as the zsu() branch does.
chart.GetPaletteHolder().alqu(!horizontal ? (float)(chart.GetPaletteHolder().alqv() / ratio) : (float)(chart.GetPaletteHolder().alqx() / ratio));
chart.GetPaletteHolder().alqr(bounds.X + (bounds.Width - chart.GetPaletteHolder().alqv()) / 2);
chart.GetPaletteHolder().alqs(bounds.Y + bounds.Height - (bounds.Height - chart.GetPaletteHolder().alqx()) / 2);
}
/// <summary>
/// Returns true only for the sixteen listed type values. LayoutLabels then treats the chart as
/// having a single series.
/// </summary>
private static bool IsStackedType(ChartType2 type) {
switch (type) {
case (ChartType2)10:
case (ChartType2)11:
case (ChartType2)19:
case (ChartType2)20:
case (ChartType2)22:
case (ChartType2)23:
case (ChartType2)25:
case (ChartType2)26:
case (ChartType2)29:
case (ChartType2)30:
case (ChartType2)32:
case (ChartType2)33:
case (ChartType2)51:
case (ChartType2)52:
case (ChartType2)54:
case (ChartType2)55:
return true;

default:
return false;
}
}
private static bool IsCategoryEdgeType(ChartType2 type) {
// The unsigned cast turns values below 3 into very large numbers, so the single comparison accepts
// exactly types 3, 4 and 5; type 43 is added separately.
if ((uint)((int)type - 3) <= 2 || type == (ChartType2)43) {
return true;
}
return false;
}
/// <summary>
/// Besides the skipped types, the method returns without drawing anything when the overlay's aofg()
/// is true.
/// </summary>
internal static void DrawBar3D(RenderContext context, ChartContext2 chart, bool horizontal) {
if (IsSkippedType(chart) || chart.GetOverlay().aofg()) {
return;
}
System.Drawing.PointF[] corners;
System.Drawing.PointF[] edgePoints;
LinePen outlinePen;
float faceWidth;
System.Drawing.RectangleF faceBounds;
float depthOffsetX;
float depthOffsetY;
LinePen borderPen;
System.Drawing.PointF[] labelCorners;
int index;
int crossOffset;
int angle;
int octant;
float faceDepth;
System.Drawing.Brush sideShadeBrush;
System.Drawing.Brush floorBrush;
System.Drawing.Brush backBrush;
System.Drawing.Brush floorShadeBrush;
System.Drawing.Brush leftWallBrush;
System.Drawing.Brush backWallBrush;
System.Drawing.Brush leftSideBrush;
System.Drawing.Brush frontWallBrush;
System.Drawing.Brush frontSideBrush;
System.Drawing.Brush rightWallBrush;
System.Drawing.Brush rightSideBrush;
System.Drawing.Brush backSideBrush;
System.Drawing.Drawing2D.GraphicsPath leftWallPath;
System.Drawing.Drawing2D.GraphicsPath backWallPath;
// The box centre is read from the palette holder: alqy() gives X and alqu() gives Y.
float centerX = chart.GetPaletteHolder().alqy();
float centerY = chart.GetPaletteHolder().alqu();
System.Drawing.PointF[] sidePoints;
System.Drawing.PointF[] floorPoints;
System.Drawing.PointF[] backPoints;
System.Drawing.PointF[] floorShadePoints;
System.Drawing.PointF[] leftWallPathPoints;
System.Drawing.PointF[] leftWallPoints;
System.Drawing.PointF[] backWallPathPoints;
System.Drawing.PointF[] backWallPoints;
System.Drawing.PointF[] leftSidePoints;
System.Drawing.PointF[] frontWallPoints;
System.Drawing.PointF[] rightSidePoints;
System.Drawing.PointF[] backSidePoints;
System.Drawing.PointF corner;
System.Drawing.PointF center = new System.Drawing.PointF(centerX, centerY);
// This is the same 0..45 fold and octant split as in LayoutLabels, so the angle ranges used for
// layout and for drawing match.
angle = chart.zte() % 90;
if (angle >= 45) {
angle = 90 - angle;
}
octant = chart.zte() / 45;
// Octants 1, 2, 5 and 6 swap the alqv() and alqw() values between face width and depth.
switch (octant) {
case 0:
case 3:
case 4:
case 7:
case 8:
faceWidth = chart.GetPaletteHolder().alqv();
faceDepth = chart.GetPaletteHolder().alqw();
break;

default:
faceWidth = chart.GetPaletteHolder().alqw();
faceDepth = chart.GetPaletteHolder().alqv();
break;
}
// The depth edge is projected onto the screen. Depth 100 at a folded angle of 30 gives
// depthOffsetX 50, and zss() 20 gives depthOffsetY ≈ 34.2.
depthOffsetX = faceDepth * (float)System.Math.Sin(angle * 3.141592653589793 / 180);
depthOffsetY = faceDepth * (float)System.Math.Sin(chart.zss() * 3.141592653589793 / 180);
corners = new System.Drawing.PointF[8];
DrawingUtils.ProcessPoints(corners);
// Each octant orders the four base corners differently. In every case the base spans faceWidth +
// depthOffsetX horizontally around center.X and depthOffsetY vertically around center.Y. Octant 0
// example: centre (200,150), faceWidth 300, depthX 50 and depthY 34 give X values 25, 325, 375, 75
// and Y values 167, 167, 133, 133.
switch (octant) {
case 0:
case 8:
corners[0].X = center.X - (faceWidth + depthOffsetX) / 2;
corners[1].X = corners[0].X + faceWidth;
corners[2].X = corners[1].X + depthOffsetX;
corners[3].X = corners[0].X + depthOffsetX;
corners[0].Y = center.Y + depthOffsetY / 2;
corners[1].Y = corners[0].Y;
corners[2].Y = corners[1].Y - depthOffsetY;
corners[3].Y = corners[2].Y;
break;

case 1:
corners[0].X = center.X - (faceWidth + depthOffsetX) / 2;
corners[1].X = corners[0].X + depthOffsetX;
corners[2].X = corners[1].X + faceWidth;
corners[3].X = corners[0].X + faceWidth;
corners[0].Y = center.Y - depthOffsetY / 2;
corners[1].Y = corners[0].Y + depthOffsetY;
corners[2].Y = corners[1].Y;
corners[3].Y = corners[0].Y;
break;

case 2:
corners[1].X = center.X - (faceWidth + depthOffsetX) / 2;
corners[0].X = corners[1].X + depthOffsetX;
corners[2].X = corners[1].X + faceWidth;
corners[3].X = corners[0].X + faceWidth;
corners[0].Y = center.Y - depthOffsetY / 2;
corners[1].Y = corners[0].Y + depthOffsetY;
corners[2].Y = corners[1].Y;
corners[3].Y = corners[0].Y;
break;

case 3:
corners[1].X = center.X - (faceWidth + depthOffsetX) / 2;
corners[0].X = corners[1].X + faceWidth;
corners[2].X = corners[1].X + depthOffsetX;
corners[3].X = corners[2].X + faceWidth;
corners[0].Y = center.Y - depthOffsetY / 2;
corners[1].Y = corners[0].Y;
corners[2].Y = corners[1].Y + depthOffsetY;
corners[3].Y = corners[2].Y;
break;

case 4:
corners[0].X = center.X + (faceWidth + depthOffsetX) / 2;
corners[1].X = corners[0].X - faceWidth;
corners[2].X = corners[1].X - depthOffsetX;
corners[3].X = corners[2].X + faceWidth;
corners[0].Y = center.Y - depthOffsetY / 2;
corners[1].Y = corners[0].Y;
corners[2].Y = corners[1].Y + depthOffsetY;
corners[3].Y = corners[2].Y;
break;

case 5:
corners[0].X = center.X + (faceWidth + depthOffsetX) / 2;
corners[1].X = corners[0].X - depthOffsetX;
corners[2].X = corners[1].X - faceWidth;
corners[3].X = corners[0].X - faceWidth;
corners[0].Y = center.Y + depthOffsetY / 2;
corners[1].Y = corners[0].Y - depthOffsetY;
corners[2].Y = corners[1].Y;
corners[3].Y = corners[0].Y;
break;

case 6:
corners[1].X = center.X + (faceWidth + depthOffsetX) / 2;
corners[0].X = corners[1].X - depthOffsetX;
corners[2].X = corners[1].X - faceWidth;
corners[3].X = corners[0].X - faceWidth;
corners[0].Y = center.Y + depthOffsetY / 2;
corners[1].Y = corners[0].Y - depthOffsetY;
corners[2].Y = corners[1].Y;
corners[3].Y = corners[0].Y;
break;

case 7:
corners[1].X = center.X + (faceWidth + depthOffsetX) / 2;
corners[0].X = corners[1].X - faceWidth;
corners[2].X = corners[1].X - depthOffsetX;
corners[3].X = corners[2].X - faceWidth;
corners[0].Y = center.Y + depthOffsetY / 2;
corners[1].Y = corners[0].Y;
corners[2].Y = corners[1].Y - depthOffsetY;
corners[3].Y = corners[2].Y;
break;
}
// Corners 4..7 sit directly above corners 0..3. With System.Drawing's downward Y axis, subtracting
// alqx() raises them by the box height.
corners[4].X = corners[0].X;
corners[5].X = corners[1].X;
corners[6].X = corners[2].X;
corners[7].X = corners[3].X;
corners[4].Y = corners[0].Y - (float)chart.GetPaletteHolder().alqx();
corners[5].Y = corners[1].Y - (float)chart.GetPaletteHolder().alqx();
corners[6].Y = corners[2].Y - (float)chart.GetPaletteHolder().alqx();
corners[7].Y = corners[3].Y - (float)chart.GetPaletteHolder().alqx();
// The corners are added to the shared alqp list on every call, not replacing earlier entries.
for (index = 0; index <= 7; index++) {
corner = new System.Drawing.PointF(corners[index].X, corners[index].Y);
chart.GetPaletteHolder().alqp.Add(corner);
}
// Each six-point edge set works as follows. Points 0 and 1 mark the axis direction along which
// gridlines advance. Points 0, 2 and 4 are the start, bend and end of the two-segment line that is
// shifted. Points 3 and 5 are not read.
edgePoints = new System.Drawing.PointF[6];
DrawingUtils.ProcessPoints(edgePoints);
// Horizontal layout: the shaded face 0-3-7-4 is filled only when zss() is zero or positive, and
// the floor and back faces are always filled.
if (horizontal) {
if (chart.zss() >= 0) {
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]});
sideShadeBrush = BrushFactory.avxc(chart.GetDrawer().bqvj(), faceBounds);
try {
sidePoints = new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]};
context.FillPolygon(sideShadeBrush, sidePoints);
} finally {
if (sideShadeBrush != null) {
sideShadeBrush.Dispose();
}
}
}
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[1], corners[2], corners[3]});
floorBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
floorPoints = new System.Drawing.PointF[] {corners[0], corners[1], corners[2], corners[3]};
context.FillPolygon(floorBrush, floorPoints);
} finally {
if (floorBrush != null) {
floorBrush.Dispose();
}
}
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]});
backBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
backPoints = new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]};
context.FillPolygon(backBrush, backPoints);
} finally {
if (backBrush != null) {
backBrush.Dispose();
}
}
// A true bskq() swaps the first two points of each pair, so gridlines are stepped from the
// opposite end of the axis.
if (!chart.GetSlider().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[1];
edgePoints[2] = corners[3];
edgePoints[3] = corners[2];
edgePoints[4] = corners[7];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[1];
edgePoints[1] = corners[0];
edgePoints[2] = corners[2];
edgePoints[3] = corners[3];
edgePoints[4] = corners[6];
edgePoints[5] = corners[7];
}
// In horizontal layout only the Slider and ButtonA axes get gridlines, and TrackA is not drawn.
DrawAxisGridLines(context, chart.GetSlider(), edgePoints);
if (!chart.GetButtonA().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[4];
edgePoints[2] = corners[3];
edgePoints[3] = corners[7];
edgePoints[4] = corners[2];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[4];
edgePoints[1] = corners[0];
edgePoints[2] = corners[7];
edgePoints[3] = corners[3];
edgePoints[4] = corners[6];
edgePoints[5] = corners[2];
}
DrawAxisGridLines(context, chart.GetButtonA(), edgePoints);
// The floor outline and the border are drawn after the gridlines so they lie on top of them.
DrawFloorOutline(context, chart, corners, horizontal);
// Seven edges are stroked: the four base edges and three edges of the back face 2-3-7-6.
borderPen = LineDrawer.CreatePen((LineStyle)chart.GetPaletteHolder().auwp());
try {
context.DrawLine(borderPen, corners[0], corners[1]);
context.DrawLine(borderPen, corners[1], corners[2]);
context.DrawLine(borderPen, corners[2], corners[3]);
context.DrawLine(borderPen, corners[0], corners[3]);
context.DrawLine(borderPen, corners[2], corners[6]);
context.DrawLine(borderPen, corners[6], corners[7]);
context.DrawLine(borderPen, corners[7], corners[3]);
} finally {
if (borderPen != null) {
borderPen.Dispose();
}
}
} else {
// Vertical layout fills the base with the shade brush only when zss() is strictly positive, unlike
// the horizontal test above.
if (chart.zss() > 0) {
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[1], corners[2], corners[3]});
floorShadeBrush = BrushFactory.avxc(chart.GetDrawer().bqvj(), faceBounds);
try {
floorShadePoints = new System.Drawing.PointF[] {corners[0], corners[1], corners[2], corners[3]};
context.FillPolygon(floorShadeBrush, floorShadePoints);
} finally {
if (floorShadeBrush != null) {
floorShadeBrush.Dispose();
}
}
}
outlinePen = LineDrawer.CreatePen((LineStyle)chart.GetPaletteHolder().auwp());
try {
// The octant chooses which two walls are filled. Octants 0, 1 and 8 use 0-3-7-4 and 2-3-7-6.
// Octants 2 and 3 use 0-3-7-4 and 0-1-5-4. Octants 4 and 5 use 0-1-5-4 and 1-2-6-5. Octants 6 and
// 7 use 1-2-6-5 and 2-3-7-6. Any other octant fills nothing here.
switch (octant) {
default:
break;
case 0:
case 1:
case 8:
// The GraphicsPath only supplies bounds for the brush. It is disposed alongside the brush in the
// finally block.
leftWallPath = new System.Drawing.Drawing2D.GraphicsPath();
leftWallPathPoints = new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]};
leftWallPath.AddPolygon(leftWallPathPoints);
leftWallBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), RectangleHelper.GetPathBounds(leftWallPath));
try {
leftWallPoints = new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]};
context.FillPolygon(leftWallBrush, leftWallPoints);
} finally {
if (leftWallBrush != null) {
leftWallBrush.Dispose();
}
leftWallPath.Dispose();
}
backWallPath = new System.Drawing.Drawing2D.GraphicsPath();
backWallPathPoints = new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]};
backWallPath.AddPolygon(backWallPathPoints);
backWallBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), RectangleHelper.GetPathBounds(backWallPath));
try {
backWallPoints = new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]};
context.FillPolygon(backWallBrush, backWallPoints);
} finally {
if (backWallBrush != null) {
backWallBrush.Dispose();
}
backWallPath.Dispose();
}
// Each axis edge set runs gridlines along one box edge, with its two segments bent across the two
// filled walls.
if (!chart.GetSlider().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[4];
edgePoints[2] = corners[3];
edgePoints[3] = corners[7];
edgePoints[4] = corners[2];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[4];
edgePoints[1] = corners[0];
edgePoints[2] = corners[7];
edgePoints[3] = corners[3];
edgePoints[4] = corners[6];
edgePoints[5] = corners[2];
}
DrawAxisGridLines(context, chart.GetSlider(), edgePoints);
if (!chart.GetButtonA().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[1];
edgePoints[2] = corners[3];
edgePoints[3] = corners[2];
edgePoints[4] = corners[7];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[1];
edgePoints[1] = corners[0];
edgePoints[2] = corners[2];
edgePoints[3] = corners[3];
edgePoints[4] = corners[6];
edgePoints[5] = corners[7];
}
DrawAxisGridLines(context, chart.GetButtonA(), edgePoints);
// Vertical layout also draws TrackA gridlines, so three axes are drawn here against two in
// horizontal layout.
if (!chart.GetTrackA().bskq()) {
edgePoints[0] = corners[1];
edgePoints[1] = corners[2];
edgePoints[2] = corners[0];
edgePoints[3] = corners[3];
edgePoints[4] = corners[4];
edgePoints[5] = corners[7];
} else {
edgePoints[0] = corners[2];
edgePoints[1] = corners[1];
edgePoints[2] = corners[3];
edgePoints[3] = corners[0];
edgePoints[4] = corners[7];
edgePoints[5] = corners[4];
}
DrawAxisGridLines(context, chart.GetTrackA(), edgePoints);
DrawFloorOutline(context, chart, corners, horizontal);
// The outline strokes the vertical and top edges of the two filled walls, drawn after all
// gridlines.
context.DrawLine(outlinePen, corners[0], corners[4]);
context.DrawLine(outlinePen, corners[3], corners[7]);
context.DrawLine(outlinePen, corners[2], corners[6]);
context.DrawLine(outlinePen, corners[0], corners[3]);
context.DrawLine(outlinePen, corners[3], corners[2]);
context.DrawLine(outlinePen, corners[7], corners[4]);
context.DrawLine(outlinePen, corners[7], corners[6]);
break;

// Octants 2 and 3 show the left wall and the front wall 0-1-5-4.
case 2:
case 3:
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]});
leftSideBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
leftSidePoints = new System.Drawing.PointF[] {corners[0], corners[3], corners[7], corners[4]};
context.FillPolygon(leftSideBrush, leftSidePoints);
} finally {
if (leftSideBrush != null) {
leftSideBrush.Dispose();
}
}
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[1], corners[5], corners[4]});
frontWallBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
frontWallPoints = new System.Drawing.PointF[] {corners[0], corners[1], corners[5], corners[4]};
context.FillPolygon(frontWallBrush, frontWallPoints);
} finally {
if (frontWallBrush != null) {
frontWallBrush.Dispose();
}
}
if (!chart.GetSlider().bskq()) {
edgePoints[0] = corners[1];
edgePoints[1] = corners[5];
edgePoints[2] = corners[0];
edgePoints[3] = corners[4];
edgePoints[4] = corners[3];
edgePoints[5] = corners[7];
} else {
edgePoints[0] = corners[5];
edgePoints[1] = corners[1];
edgePoints[2] = corners[4];
edgePoints[3] = corners[0];
edgePoints[4] = corners[7];
edgePoints[5] = corners[3];
}
DrawAxisGridLines(context, chart.GetSlider(), edgePoints);
if (!chart.GetButtonA().bskq()) {
edgePoints[0] = corners[3];
edgePoints[1] = corners[2];
edgePoints[2] = corners[0];
edgePoints[3] = corners[1];
edgePoints[4] = corners[4];
edgePoints[5] = corners[5];
} else {
edgePoints[0] = corners[2];
edgePoints[1] = corners[3];
edgePoints[2] = corners[1];
edgePoints[3] = corners[0];
edgePoints[4] = corners[5];
edgePoints[5] = corners[4];
}
DrawAxisGridLines(context, chart.GetButtonA(), edgePoints);
if (!chart.GetTrackA().bskq()) {
edgePoints[0] = corners[1];
edgePoints[1] = corners[2];
edgePoints[2] = corners[0];
edgePoints[3] = corners[3];
edgePoints[4] = corners[4];
edgePoints[5] = corners[7];
} else {
edgePoints[0] = corners[2];
edgePoints[1] = corners[1];
edgePoints[2] = corners[3];
edgePoints[3] = corners[0];
edgePoints[4] = corners[7];
edgePoints[5] = corners[4];
}
DrawAxisGridLines(context, chart.GetTrackA(), edgePoints);
DrawFloorOutline(context, chart, corners, horizontal);
context.DrawLine(outlinePen, corners[0], corners[4]);
context.DrawLine(outlinePen, corners[3], corners[7]);
context.DrawLine(outlinePen, corners[1], corners[5]);
context.DrawLine(outlinePen, corners[0], corners[3]);
context.DrawLine(outlinePen, corners[0], corners[1]);
context.DrawLine(outlinePen, corners[7], corners[4]);
context.DrawLine(outlinePen, corners[4], corners[5]);
break;

// Octants 4 and 5 show the front wall and the right wall 1-2-6-5.
case 4:
case 5:
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[0], corners[1], corners[5], corners[4]});
frontSideBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
context.FillPolygon(frontSideBrush, new System.Drawing.PointF[] {corners[0], corners[1], corners[5], corners[4]});
} finally {
if (frontSideBrush != null) {
frontSideBrush.Dispose();
}
}
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[1], corners[2], corners[6], corners[5]});
rightWallBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
context.FillPolygon(rightWallBrush, new System.Drawing.PointF[] {corners[1], corners[2], corners[6], corners[5]});
} finally {
if (rightWallBrush != null) {
rightWallBrush.Dispose();
}
}
if (!chart.GetSlider().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[4];
edgePoints[2] = corners[1];
edgePoints[3] = corners[5];
edgePoints[4] = corners[2];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[4];
edgePoints[1] = corners[0];
edgePoints[2] = corners[5];
edgePoints[3] = corners[1];
edgePoints[4] = corners[6];
edgePoints[5] = corners[2];
}
DrawAxisGridLines(context, chart.GetSlider(), edgePoints);
if (!chart.GetButtonA().bskq()) {
edgePoints[0] = corners[3];
edgePoints[1] = corners[2];
edgePoints[2] = corners[0];
edgePoints[3] = corners[1];
edgePoints[4] = corners[4];
edgePoints[5] = corners[5];
} else {
edgePoints[0] = corners[2];
edgePoints[1] = corners[3];
edgePoints[2] = corners[1];
edgePoints[3] = corners[0];
edgePoints[4] = corners[5];
edgePoints[5] = corners[4];
}
DrawAxisGridLines(context, chart.GetButtonA(), edgePoints);
if (!chart.GetTrackA().bskq()) {
edgePoints[0] = corners[3];
edgePoints[1] = corners[0];
edgePoints[2] = corners[2];
edgePoints[3] = corners[1];
edgePoints[4] = corners[6];
edgePoints[5] = corners[5];
} else {
edgePoints[0] = corners[0];
edgePoints[1] = corners[3];
edgePoints[2] = corners[1];
edgePoints[3] = corners[2];
edgePoints[4] = corners[5];
edgePoints[5] = corners[6];
}
DrawAxisGridLines(context, chart.GetTrackA(), edgePoints);
DrawFloorOutline(context, chart, corners, horizontal);
context.DrawLine(outlinePen, corners[0], corners[4]);
context.DrawLine(outlinePen, corners[1], corners[5]);
context.DrawLine(outlinePen, corners[2], corners[6]);
context.DrawLine(outlinePen, corners[0], corners[1]);
context.DrawLine(outlinePen, corners[1], corners[2]);
context.DrawLine(outlinePen, corners[4], corners[5]);
context.DrawLine(outlinePen, corners[5], corners[6]);
break;

// Octants 6 and 7 show the right wall and the back wall 2-3-7-6.
case 6:
case 7:
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[1], corners[2], corners[6], corners[5]});
rightSideBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
rightSidePoints = new System.Drawing.PointF[] {corners[1], corners[2], corners[6], corners[5]};
context.FillPolygon(rightSideBrush, rightSidePoints);
} finally {
if (rightSideBrush != null) {
rightSideBrush.Dispose();
}
}
faceBounds = GetBounds(new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]});
backSideBrush = BrushFactory.avxc(chart.GetPaletteHolder().auwq(), faceBounds);
try {
backSidePoints = new System.Drawing.PointF[] {corners[2], corners[3], corners[7], corners[6]};
context.FillPolygon(backSideBrush, backSidePoints);
} finally {
if (backSideBrush != null) {
backSideBrush.Dispose();
}
}
if (!chart.GetSlider().bskq()) {
edgePoints[0] = corners[3];
edgePoints[1] = corners[7];
edgePoints[2] = corners[2];
edgePoints[3] = corners[6];
edgePoints[4] = corners[1];
edgePoints[5] = corners[5];
} else {
edgePoints[0] = corners[7];
edgePoints[1] = corners[3];
edgePoints[2] = corners[6];
edgePoints[3] = corners[2];
edgePoints[4] = corners[5];
edgePoints[5] = corners[1];
}
DrawAxisGridLines(context, chart.GetSlider(), edgePoints);
if (!chart.GetButtonA().bskq()) {
edgePoints[0] = corners[0];
edgePoints[1] = corners[1];
edgePoints[2] = corners[3];
edgePoints[3] = corners[2];
edgePoints[4] = corners[7];
edgePoints[5] = corners[6];
} else {
edgePoints[0] = corners[1];
edgePoints[1] = corners[0];
edgePoints[2] = corners[2];
edgePoints[3] = corners[3];
edgePoints[4] = corners[6];
edgePoints[5] = corners[7];
}
DrawAxisGridLines(context, chart.GetButtonA(), edgePoints);
if (!chart.GetTrackA().bskq()) {
edgePoints[0] = corners[3];
edgePoints[1] = corners[0];
edgePoints[2] = corners[2];
edgePoints[3] = corners[1];
edgePoints[4] = corners[6];
edgePoints[5] = corners[5];
} else {
edgePoints[0] = corners[0];
edgePoints[1] = corners[3];
edgePoints[2] = corners[1];
edgePoints[3] = corners[2];
edgePoints[4] = corners[5];
edgePoints[5] = corners[6];
}
DrawAxisGridLines(context, chart.GetTrackA(), edgePoints);
DrawFloorOutline(context, chart, corners, horizontal);
context.DrawLine(outlinePen, corners[3], corners[7]);
context.DrawLine(outlinePen, corners[1], corners[5]);
context.DrawLine(outlinePen, corners[2], corners[6]);
context.DrawLine(outlinePen, corners[2], corners[3]);
context.DrawLine(outlinePen, corners[1], corners[2]);
context.DrawLine(outlinePen, corners[6], corners[7]);
context.DrawLine(outlinePen, corners[5], corners[6]);
break;
}
} finally {
// outlinePen is disposed whatever octant branch ran, including the default branch that draws
// nothing.
if (outlinePen != null) {
outlinePen.Dispose();
}
}
}
// A nonzero crossing offset on the Slider axis adds one extra line at the crossing position, drawn
// with ButtonA's style.
crossOffset = GetCrossOffset(chart.GetSlider(), horizontal);
if (crossOffset != 0) {
labelCorners = AxisGeometry.GetLabelCorners(chart);
if (horizontal) {
// In horizontal layout the line runs upward from labelCorners[2] by alqx(), shifted right by the
// offset. It returns right away so that the vertical-layout line below is not also drawn.
LineDrawer.DrawLine(context, labelCorners[2].X + crossOffset, labelCorners[2].Y, labelCorners[2].X + crossOffset, labelCorners[2].Y - chart.GetPaletteHolder().alqx(), (LineStyle)chart.GetButtonA().GetStyles());
return;
}
// In vertical layout the line joins labelCorners[2] and [3], raised by the offset.
LineDrawer.DrawLine(context, labelCorners[2].X, labelCorners[2].Y - crossOffset, labelCorners[3].X, labelCorners[3].Y - crossOffset, (LineStyle)chart.GetButtonA().GetStyles());
}
}
/// <summary>
/// Strokes the base quad 0-1-2-3, or face 0-3-7-4 in horizontal layout, with the bqvi() pen. When
/// zss() is zero or negative nothing is drawn, but the pen is still created and then disposed by
/// the using block.
/// </summary>
private static void DrawFloorOutline(RenderContext context, ChartContext2 chart, System.Drawing.PointF[] corners, bool horizontal) {
using (LinePen pen = LineDrawer.CreatePen((LineStyle)chart.GetDrawer().bqvi())) {
if (chart.zss() > 0) {
if (horizontal) {
context.DrawLine(pen, corners[0], corners[3]);
context.DrawLine(pen, corners[3], corners[7]);
context.DrawLine(pen, corners[7], corners[4]);
context.DrawLine(pen, corners[4], corners[0]);
return;
}
context.DrawLine(pen, corners[0], corners[1]);
context.DrawLine(pen, corners[1], corners[2]);
context.DrawLine(pen, corners[2], corners[3]);
context.DrawLine(pen, corners[3], corners[0]);
}
}
}
private static void DrawAxisGridLines(RenderContext context, SheetComponentSet axis, System.Drawing.PointF[] points) {
double minValue;
double majorValue;
double minorValue;
double majorOffset;
double minorOffset;
ChartContext2 chart = axis.GetContainer();
double maxValue;
double stepX;
double stepY;
double majorUnit;
AxisScale scale = axis.bskk();
// When bskp() is set, the bounds and units are converted with Log10Safe, so gridlines fall at
// equal spacing in log space.
maxValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
minValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
double minorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsky()) : axis.bsky();
double range;
// For date axes (bskj() 0 and kind 2) the range counts units with DateDifference plus one;
// otherwise it is max minus min.
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
range = AxisRenderer.DateDifference(scale, (int)maxValue, (int)minValue, chart.ztr()) + 1;
} else {
range = maxValue - minValue;
}
// stepX and stepY are pixels per axis unit. Start X 25, end X 325 and range 100 give stepX 3.
stepX = (points[1].X - points[0].X) / range;
stepY = (points[1].Y - points[0].Y) / range;
System.Drawing.PointF majorMid;
System.Drawing.PointF minorMid;
// The positive-unit guard matters because a zero or negative majorUnit would never move majorValue
// past maxValue. Major lines start one unit above the minimum, so no line is drawn at the axis
// start itself.
if (axis.GetFonts().bgxr() && majorUnit > 0) {
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
majorValue = AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)majorUnit, (int)minValue, chart.ztr());
} else {
majorValue = minValue + majorUnit;
}
// The cloned points are only placeholders; every field is overwritten in each loop pass.
System.Drawing.PointF majorStart = DrawingUtils.ClonePoint(points[0]);
majorMid = DrawingUtils.ClonePoint(points[2]);
System.Drawing.PointF majorEnd = DrawingUtils.ClonePoint(points[4]);
while (majorValue <= maxValue || (int)axis.bskj() == 0 && (axis.bskl() == (AxisKind)2 && majorValue <= maxValue)) {
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
majorOffset = AxisRenderer.DateDifference(scale, (int)majorValue, (int)minValue, chart.ztr());
} else {
majorOffset = majorValue - minValue;
}
// Example continued: with major unit 20 the lines fall at offsets 20, 40 … 100, that is at X 85,
// 145 … 325.
majorStart.X = points[0].X + (float)(stepX * majorOffset);
majorStart.Y = points[0].Y + (float)(stepY * majorOffset);
majorMid.X = points[2].X + (float)(stepX * majorOffset);
majorMid.Y = points[2].Y + (float)(stepY * majorOffset);
majorEnd.X = points[4].X + (float)(stepX * majorOffset);
majorEnd.Y = points[4].Y + (float)(stepY * majorOffset);
// Major lines take their style from GetFonts(), minor lines from GetBorders(). Each gridline is
// two segments meeting at the bend point.
LineDrawer.DrawLine(context, majorStart, majorMid, (LineStyle)axis.GetFonts());
LineDrawer.DrawLine(context, majorMid, majorEnd, (LineStyle)axis.GetFonts());
// Date axes advance with AddDateUnits, so steps follow the calendar unit rather than a fixed
// number.
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
majorValue = AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)majorUnit, (int)majorValue, chart.ztr());
} else {
majorValue = majorValue + majorUnit;
}
}
}
// Minor lines follow the same pattern as the major lines. Their date stepping reads bsky() and
// bskz() directly, while their numeric stepping uses the possibly log-converted minorUnit.
if (axis.GetBorders().bgxr() && minorUnit > 0) {
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
minorValue = AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)minValue, chart.ztr());
} else {
minorValue = minValue + minorUnit;
}
System.Drawing.PointF minorStart = DrawingUtils.ClonePoint(points[0]);
minorMid = DrawingUtils.ClonePoint(points[2]);
System.Drawing.PointF minorEnd = DrawingUtils.ClonePoint(points[4]);
while (minorValue <= maxValue || (int)axis.bskj() == 0 && (axis.bskl() == (AxisKind)2 && minorValue <= maxValue)) {
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
minorOffset = AxisRenderer.DateDifference(scale, (int)minorValue, (int)minValue, chart.ztr());
} else {
minorOffset = minorValue - minValue;
}
minorStart.X = points[0].X + (float)(stepX * minorOffset);
minorStart.Y = points[0].Y + (float)(stepY * minorOffset);
minorMid.X = points[2].X + (float)(stepX * minorOffset);
minorMid.Y = points[2].Y + (float)(stepY * minorOffset);
minorEnd.X = points[4].X + (float)(stepX * minorOffset);
minorEnd.Y = points[4].Y + (float)(stepY * minorOffset);
LineDrawer.DrawLine(context, minorStart, minorMid, (LineStyle)axis.GetBorders());
LineDrawer.DrawLine(context, minorMid, minorEnd, (LineStyle)axis.GetBorders());
if ((int)axis.bskj() == 0 && axis.bskl() == (AxisKind)2) {
minorValue = AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)minorValue, axis.GetContainer().ztr());
} else {
minorValue = minorValue + minorUnit;
}
}
}
}
/// <summary>
/// Converts the axis crossing value bskm() into a pixel offset along the box height, alqx(), or, in
/// horizontal layout, along alqv(). With min 0, max 100, crossing 25 and length 300 the offset is
/// 75. A reversed axis (bskq() true) measures from the maximum instead, giving 225.
/// </summary>
private static int GetCrossOffset(SheetComponentSet axis, bool horizontal) {
ChartContext2 chart = axis.GetContainer();
double crossValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskm()) : axis.bskm();
double maxValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
double minValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
if (axis.bskq()) {
crossValue = maxValue - crossValue;
} else {
crossValue -= minValue;
}
float length = chart.GetPaletteHolder().alqx();
if (horizontal) {
length = chart.GetPaletteHolder().alqv();
}
// Casting to int truncates the result, so offsets below one pixel become 0 and no crossing line is
// drawn.
return (int)(crossValue / (maxValue - minValue) * length);
}
/// <summary>
/// Types 45 and 48 stop both LayoutLabels and DrawBar3D before any work is done.
/// </summary>
private static bool IsSkippedType(ChartContext2 chart) {
ChartType2 type = chart.ztj();
if (type == (ChartType2)45 || type == (ChartType2)48) {
return true;
}
return false;
}
/// <summary>
/// Marks the six types whose ratio in LayoutLabels divides categories by seriesCount * baseScale.
/// It is internal, so other classes can call it as well.
/// </summary>
internal static bool IsCompactSeries(ChartContext2 chart) {
switch (chart.ztj()) {
case (ChartType2)3:
case (ChartType2)17:
case (ChartType2)27:
case (ChartType2)34:
case (ChartType2)43:
case (ChartType2)56:
return true;

default:
return false;
}
}
/// <summary>
/// Returns the axis-aligned box around the points, with each component truncated to an integer for
/// brush creation. Points (25.7,133.2) and (75.9,167.8) give (25, 133, 50, 34).
/// </summary>
private static System.Drawing.RectangleF GetBounds(System.Drawing.PointF[] points) {
// The minimums start at the largest int value and the maximums at 0, so any point below these
// starting values sets the minimum.
float minY = 2147483647;
float minX;
int index;
float maxY = 0;
minX = 2147483647;
float maxX = 0;
for (index = 0; index < points.Length; index++) {
System.Drawing.PointF point = points[index];
if (point.X < minX) {
minX = point.X;
}
if (point.X > maxX) {
maxX = point.X;
}
if (point.Y < minY) {
minY = point.Y;
}
if (point.Y > maxY) {
maxY = point.Y;
}
}
return new System.Drawing.RectangleF((int)minX, (int)minY, (int)(maxX - minX), (int)(maxY - minY));
}
}
