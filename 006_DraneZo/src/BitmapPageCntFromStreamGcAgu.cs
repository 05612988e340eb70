/*
 * Groups several small internal types: a report metadata holder, a formatter that joins serialized
 * list elements, an SVG stop element with a lazily created animated offset, a path walker that
 * builds a bounding box, and an abstract binary record base. The bounds walker carries the most
 * logic. Its move, line and curve callbacks widen four nullable edges in walk order, while
 * currentPoint carries each segment's end forward as the next curve's start. GetBounds then turns
 * those edges into a rectangle in logical units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Every field starts null and is set only through its setter, with no checks, so any getter can
/// return null.
/// </summary>
internal sealed class ReportDefinition {
    private string title;
    private StringTriple owner;
    private string author;
    private string subject;
    private string keywords;
    private string header;
    private string footer;
    private string category;
    private string comment;
    private string version;
    private string location;
    private string department;
    private string status;
    private string reference;
    private string note;
    /// <summary>
    /// GetItems hands out this live list, so callers fill and clear it directly; the list itself is
    /// never replaced.
    /// </summary>
    private readonly List<StringTriple> items = new List<StringTriple>();

    public ReportDefinition(){
    }

    public string GetTitle(){
        return title;
    }

    public void SetTitle(string value){
        title = value;
    }

    public StringTriple GetOwner(){
        return owner;
    }

    public void SetOwner(StringTriple value){
        owner = value;
    }

    public string GetAuthor(){
        return author;
    }

    public void SetAuthor(string value){
        author = value;
    }

    public string GetSubject(){
        return subject;
    }

    public void SetSubject(string value){
        subject = value;
    }

    public string GetKeywords(){
        return keywords;
    }

    public void SetKeywords(string value){
        keywords = value;
    }

    public string GetHeader(){
        return header;
    }

    public void SetHeader(string value){
        header = value;
    }

    public string GetFooter(){
        return footer;
    }

    public void SetFooter(string value){
        footer = value;
    }

    public string GetCategory(){
        return category;
    }

    public void SetCategory(string value){
        category = value;
    }

    public string GetComment(){
        return comment;
    }

    public void SetComment(string value){
        comment = value;
    }

    public string GetVersion(){
        return version;
    }

    public void SetVersion(string value){
        version = value;
    }

    public string GetLocation(){
        return location;
    }

    public void SetLocation(string value){
        location = value;
    }

    public string GetDepartment(){
        return department;
    }

    public void SetDepartment(string value){
        department = value;
    }

    public string GetStatus(){
        return status;
    }

    public void SetStatus(string value){
        status = value;
    }

    public string GetReference(){
        return reference;
    }

    public void SetReference(string value){
        reference = value;
    }

    public string GetNote(){
        return note;
    }

    public void SetNote(string value){
        note = value;
    }

    public List<StringTriple> GetItems(){
        return items;
    }
}

/// <summary>
/// Serializes each element of the tracked list through SerializerRegistry in enumeration order,
/// then joins the strings; an empty list gives an empty string.
/// </summary>
internal class SequenceJoiner<T0, T1> : TypedHandler<T0> where T0 : TrackedList<T1> {
    public override string Format(T0 value, TextState2 format){
        List<string> list = new List<string>();
        foreach (T1 item in (TrackedList<T1>)value)
        {
            list.Add(SerializerRegistry.Serialize<T1>(item));
        }
        // The decoded default separator is used only when GetText returns null; an empty text
        // joins the parts with no separator.
        return string.Join(format.GetText() ?? StringDecoder2.DecodeString(1580706615), list.ToArray());
    }
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGStopElement")]
[Scope(ElementKind.Stop)]
internal sealed class SvgStopElement : SvgElement {
    /// <summary>
    /// Created on the first read of Offset and reused after that, so every later read goes through
    /// the same setter.
    /// </summary>
    private FloatAnimatedValueSetter offset;

    [Tag("offset")]
    public AnimatedNumber Offset {
        get {
            if (offset == null)
            {
                offset = new FloatAnimatedValueSetter(this, StringDecoder2.DecodeString(1580448165));
            }
            return offset.GetTypedValue();
        }
    }
}

/// <summary>
/// The bounding box is widened by every point the walker reports, and widening never shrinks it.
/// </summary>
internal sealed class PathBoundsCalculator : SvgPathWalker {
    /// <summary>
    /// Nullable so the first value is taken as is; starting at zero would wrongly pull every box
    /// toward the origin.
    /// </summary>
    private float? minX;

    private float? minY;

    private float? maxX;

    private float? maxY;

    /// <summary>
    /// Start of the next segment; OnCurveTo reads its Value, so a curve needs an earlier move or
    /// line to set it.
    /// </summary>
    private PointF? currentPoint;

    private PointF? startPoint;
    private int extremaCount;
    /// <summary>
    /// Holds at most four parameters, because each axis's derivative quadratic contributes at most
    /// two roots.
    /// </summary>
    private double[] extrema = new double[4];

    public PathBoundsCalculator(){
    }

    private void IncludeMinX(float value){
        float? num = minX;
        // Example: with minX null, 5 sets it to 5; a later 3 lowers it to 3, and a later 7 leaves
        // 3.
        minX = ((num.HasValue) ? new float?(Math.Min(num.GetValueOrDefault(), value)) : ((float?)value));
    }

    private void IncludeMinY(float value){
        float? num = minY;
        minY = ((num.HasValue) ? new float?(Math.Min(num.GetValueOrDefault(), value)) : ((float?)value));
    }

    private void IncludeMaxX(float value){
        float? num = maxX;
        maxX = ((num.HasValue) ? new float?(Math.Max(num.GetValueOrDefault(), value)) : ((float?)value));
    }

    private void IncludeMaxY(float value){
        float? num = maxY;
        maxY = ((num.HasValue) ? new float?(Math.Max(num.GetValueOrDefault(), value)) : ((float?)value));
    }

    internal RectangleF GetBounds(){
        // Empty until all four edges are set; OnMoveTo and OnLineTo set all four at once, so this
        // means no point was walked.
        if (!maxY.HasValue || !maxX.HasValue || !minY.HasValue || !minX.HasValue)
        {
            return RectangleF.Empty;
        }
        return RectangleF.FromLTRB(UnitConverter.ToLogicalUnits(minX.Value), UnitConverter.ToLogicalUnits(minY.Value), UnitConverter.ToLogicalUnits(maxX.Value), UnitConverter.ToLogicalUnits(maxY.Value));
    }

    protected override void OnMoveTo(PointF p){
        IncludeMinX(p.X);
        IncludeMaxX(p.X);
        IncludeMinY(p.Y);
        IncludeMaxY(p.Y);
        // Both are set so a later OnClosePath can return to the start of this subpath.
        startPoint = currentPoint = new PointF?(p);
    }

    protected override void OnLineTo(PointF p){
        IncludeMinX(p.X);
        IncludeMaxX(p.X);
        IncludeMinY(p.Y);
        IncludeMaxY(p.Y);
        currentPoint = new PointF?(p);
    }

    protected override void OnCurveTo(PointF p1, PointF p2, PointF p3){
        // The curve box covers the start point too, since sampling begins at t = 0.
        RectangleF rectangleF = CalculateCurveBounds(currentPoint.Value, p1, p2, p3);
        IncludeMinX(rectangleF.Left);
        IncludeMaxX(rectangleF.Right);
        IncludeMinY(rectangleF.Top);
        IncludeMaxY(rectangleF.Bottom);
        currentPoint = new PointF?(p3);
    }

    protected override void OnClosePath(){
        // Closing moves the pen back to the subpath start, so a following curve begins there.
        currentPoint = startPoint;
    }

    private RectangleF CalculateCurveBounds(PointF start, PointF p1, PointF p2, PointF p3){
        // When all four points coincide the curve is a single point, and a zero-size rectangle at
        // it is returned without sampling.
        if (!(start == p1 && start == p2 && start == p3))
        {
            extremaCount = 0;
            FindExtrema(start, p1, p2, p3);
            return SampleCurveBounds(start.X, start.Y, p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);
        }
        return new RectangleF(start, SizeF.Empty);
    }

    private static double EvaluateCubic(double p0, double p1, double p2, double p3, double t){
        // Power-basis form of the cubic Bezier; at t = 0 it gives p0, and at t = 1 the
        // coefficients sum to p3.
        return (p3 - 3.0 * p2 + 3.0 * p1 - p0) * Math.Pow(t, 3.0) + (3.0 * p2 - 6.0 * p1 + 3.0 * p0) * Math.Pow(t, 2.0) + (3.0 * p1 - 3.0 * p0) * t + p0;
    }

    /// <summary>
    /// DerivativeA, B and C are the a, b and c of the derivative a·t² + b·t + c of the cubic in
    /// EvaluateCubic.
    /// </summary>
    private static double DerivativeA(double p0, double p1, double p2, double p3){
        return 3.0 * p3 - 9.0 * p2 + 9.0 * p1 - 3.0 * p0;
    }

    private static double DerivativeB(double p0, double p1, double p2){
        return 6.0 * p2 - 12.0 * p1 + 6.0 * p0;
    }

    private static double DerivativeC(double p0, double p1){
        return 3.0 * p1 - 3.0 * p0;
    }

    private static double Discriminant(double a, double b, double c){
        return Math.Pow(b, 2.0) - 4.0 * a * c;
    }

    private static double SolveQuadratic(double a, double b, double c, bool choose){
        double num = Discriminant(a, b, c);
        // choose true takes the plus square root and false the minus one; callers pass a nonzero a
        // and a non-negative discriminant.
        return (0.0 - b + Math.Sqrt(num) * ((!choose) ? (-1.0) : 1.0)) / (2.0 * a);
    }

    private RectangleF SampleCurveBounds(float startX, float startY, float p1X, float p1Y, float p2X, float p2Y, float p3X, float p3Y){
        float left = float.PositiveInfinity;
        float top = float.PositiveInfinity;
        float right = float.NegativeInfinity;
        float bottom = float.NegativeInfinity;
        float dx1 = p1X - startX;
        float dy1 = p1Y - startY;
        float dx2 = p2X - p1X;
        float dy2 = p2Y - p1Y;
        float dx3 = p3X - p2X;
        float dy3 = p3Y - p2Y;
        // Steps of 0.025 give about 41 samples; the 1.001 bound keeps the sample near t = 1 even
        // when float accumulation lands just above 1.
        float step = 0.025f;
        float t = 0f;
        while (t < 1.001)
        {
            // De Casteljau evaluation: three lerps along the control polygon, then two, then one;
            // at t = 0.5 this yields the midpoint of midpoints.
            float ax = startX + t * dx1;
            float ay = startY + t * dy1;
            float bx = p1X + t * dx2;
            float by = p1Y + t * dy2;
            float cx = p2X + t * dx3;
            float cy = p2Y + t * dy3;
            float abx = ax + t * (bx - ax);
            float aby = ay + t * (by - ay);
            float bcx = bx + t * (cx - bx);
            float bcy = by + t * (cy - by);
            float x = abx + t * (bcx - abx);
            float y = aby + t * (bcy - aby);
            left = Math.Min(left, x);
            top = Math.Min(top, y);
            right = Math.Max(right, x);
            bottom = Math.Max(bottom, y);
            t += step;
        }
        return new RectangleF(left, top, right - left, bottom - top);
    }

    private void FindExtrema(PointF start, PointF p1, PointF p2, PointF p3){
        double num = DerivativeA(start.X, p1.X, p2.X, p3.X);
        double num2 = DerivativeB(start.X, p1.X, p2.X);
        double num3 = DerivativeC(start.X, p1.X);
        double num4 = DerivativeA(start.Y, p1.Y, p2.Y, p3.Y);
        double num5 = DerivativeB(start.Y, p1.Y, p2.Y);
        double num6 = DerivativeC(start.Y, p1.Y);
        AddQuadraticRoots(num, num2, num3);
        AddQuadraticRoots(num4, num5, num6);
    }

    private List<PointF> GetExtremaPoints(PointF start, PointF p1, PointF p2, PointF p3){
        List<PointF> points = new List<PointF>();
        points.Add(start);
        points.Add(p3);
        int num = 0;
        while (num < extremaCount)
        {
            double t = extrema[num];
            double x = EvaluateCubic(start.X, p1.X, p2.X, p3.X, t);
            double y = EvaluateCubic(start.Y, p1.Y, p2.Y, p3.Y, t);
            PointF item = new PointF((float)x, (float)y);
            points.Add(item);
            num++;
        }
        return points;
    }

    private static RectangleF GetPointsBounds(List<PointF> points){
        // Starting at the float extremes lets the first point set all four edges; GetExtremaPoints
        // always supplies at least the two end points.
        float num = float.MaxValue;
        float num2 = float.MaxValue;
        float num3 = float.MinValue;
        float num4 = float.MinValue;
        foreach (PointF item in points)
        {
            num = Math.Min(item.X, num);
            num2 = Math.Min(item.Y, num2);
            num3 = Math.Max(item.X, num3);
            num4 = Math.Max(item.Y, num4);
        }
        return new RectangleF(num, num2, num3 - num, num4 - num2);
    }

    private void AddQuadraticRoots(double a, double b, double c){
        double num = Discriminant(a, b, c);
        // A negative discriminant means the derivative never reaches zero, so this axis adds no
        // extremum.
        if (num < 0.0)
        {
            return;
        }
        // With a zero, the derivative is linear and its root is -c / b; if b is zero too, it is
        // constant and nothing is added.
        if (a == 0.0)
        {
            if (b != 0.0)
            {
                AddExtremum(0.0 - c / b);
            }
        }
        else if (num == 0.0)
        {
            // A zero discriminant gives one double root, so only one value is added.
            AddExtremum(SolveQuadratic(a, b, c, choose: true));
        }
        else
        {
            AddExtremum(SolveQuadratic(a, b, c, choose: true));
            AddExtremum(SolveQuadratic(a, b, c, choose: false));
        }
    }

    private void AddExtremum(double t){
        // Only parameters inside the curve's range [0, 1], ends included, are kept.
        if (!(t < 0.0) && !(1.0 < t))
        {
            extrema[extremaCount] = t;
            extremaCount++;
        }
    }
}

/// <summary>
/// Both content overrides are empty, so nothing is read or written at this level; subclasses supply
/// ReadValue, which gets the reader and an idMain.
/// </summary>
internal abstract class BinaryPersistableBase : BinaryRecord10 {
    private int id;

    private int version;

    private bool loaded;
    protected abstract object ReadValue(BinaryReader br, int idMain);

    protected override void ReadContent(BinaryReader br){
    }

    protected override void WriteContent(BinaryWriter bw){
    }
}
