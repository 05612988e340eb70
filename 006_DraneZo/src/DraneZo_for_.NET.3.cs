/*
 * Gathers unrelated helpers: a template node that renders a char variable, a script function that
 * dispatches regex operations by its own name, and float math for Bezier curves (roots, splitting,
 * circle and ellipse outlines). It also holds a page node that merges paragraphs before writing
 * its children, a literal that pushes true, a dictionary entry setter and a chunk writer that
 * counts writes in growing batches. The types share no state; each works only through the objects
 * passed to it or its inherited members.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;


/// <summary>
/// Template node bound to one variable name; it renders that variable only when the stored value is
/// a char.
/// </summary>
sealed class CharValueReader : TemplateEngine.ITemplateNode
{
public CharValueReader(string var) { this.var = var; }
     string var;
     /// <summary>
     /// A missing key counts as no value. A non-null value that is not a char throws from Format.
     /// </summary>
     public bool HasValue(Dictionary<string, object> variables) {
        object val;
        // TryGetValue leaves val null when the key is absent, so the null check covers both a
        // missing key and a stored null.
        variables.TryGetValue(this.var, out val);
        // The length is checked after escaping, so the result depends on what Composer.Escape
        // returns for the char.
        return val != null && CharValueReader.Format(val).Length > 0;
    }
    public void Render(StringBuilder builder, Dictionary<string, object> variables) {
        // Unlike HasValue, rendering treats a missing key as an error; the message ends with the
        // variable name.
        if (!variables.ContainsKey(this.var)) {
            throw new ArgumentException(StringTable5.Lookup(-843823100) + this.var);
        } else {
            object val = variables[this.var];
            builder.Append(CharValueReader.Format(val));
        }
    }
    /// <summary>
    /// Shared by HasValue and Render, so both accept the same values and both throw for the same
    /// non-char types, naming the runtime type.
    /// </summary>
    private static string Format(object val) {
        if (val is char) {
            return Composer.Escape(((char)val).ToString());
        }
        throw new ArgumentException(StringTable5.Lookup(-843822841) + val.GetType().Name);
    }
    public string BuildLabel() {
        return StringTable5.Lookup(-844751017) + this.var + StringTable5.Lookup(-843822791);
    }
    internal sealed class CharValueReaderFactory : TemplateEngine.IFilter
    {
        
        /// <summary>
        /// Only the first argument is used; it becomes the variable name of the new node.
        /// </summary>
        public TemplateEngine.ITemplateNode Create(string block, string bl) {
        return new CharValueReader(block);
    }
public string GetName() {
    return StringTable5.Lookup(-844784908);
}
}
}
/// <summary>
/// Script function object whose behaviour is chosen by the name it was created with;
/// RegisterVisitor compares that name against fixed lookups and calls one of the helper methods.
/// </summary>
sealed class RegexFunction : NamedListNode
{
     IPageContext2 composer;
    public RegexFunction(IPageContext2 composer, string name, ScriptValue options) : base(options) {
        this.SetName(name);
        this.composer = composer;
    }
    public BoundValue LookupVariable(ConfigContext context, BoundValue[] args) {
        var strings = composer.GetStringFactory();
        // Ignores args and returns the target's own string form as a new script string.
        LiteralNode2 l = strings.CreateString(context.ToString());
        return l;
    }
    public static BoundValue GetItem(MatchObject obj, BoundValue[] args) {
        return obj[StringTable5.Lookup(-844372664)];
    }
    /// <summary>
    /// Builds a result object from args[0]: it always stores the input text under one key, then
    /// adds numbered entries only when at least one match exists.
    /// </summary>
    public BoundValue CollectMatches(MatchObject obj, BoundValue[] args) {
        MatchResult result = composer.GetObjectFactory().CreateObject();
        int index;
        MatchCollection matches;
        string text = args[0].ToString();
        result[StringTable5.Lookup(-844873387)] = (BoundValue)composer.GetStringFactory().CreateString(text);
        index = 0;
        // Pattern and options come from the match object, so flags stored on it (such as case
        // handling) apply here.
        matches = Regex.Matches(text, obj.GetPattern(), obj.GetOptions());
        if (matches.Count > 0) {
            // Global mode stores every full match value; otherwise the groups of the first match
            // are stored, where group 0 is the whole match. Example: text "a1b2" with pattern \d
            // gives 0:"1", 1:"2" in global mode, but only 0:"1" otherwise.
            if (obj.IsGlobal()) {
                foreach (Match match in matches) {
                    result[(BoundValue)composer.GetNumberFactory().CreateNumber((double)index++)] = (BoundValue)composer.GetStringFactory().CreateString(match.Value);
                }
            } else {
                foreach (Group group in matches[0].Groups) {
                    result[(BoundValue)composer.GetNumberFactory().CreateNumber((double)index++)] = (BoundValue)composer.GetStringFactory().CreateString(group.Value);
                }
            }
            // The stored position is always that of the first match, even in global mode; with no
            // match this key is not set at all.
            result[StringTable5.Lookup(-844751518)] = (BoundValue)composer.GetNumberFactory().CreateNumber((double)matches[0].Index);
        }
        return result;
    }
    public BoundValue IsMatch(MatchObject obj, BoundValue[] args)
    {
        StyleBinding binding = composer.GetStyleBinding();
        // The boolean test result is wrapped through the style binding rather than returned as a
        // plain value.
        Style style = binding.CreateStyle(Regex.IsMatch(args[0].ToString(), obj.GetPattern(), obj.GetOptions()));
        return style;
    }
    public override BoundValue RegisterVisitor(IExecutionContext context, ConfigContext target, BoundValue[] args)
    {
        BoundValue result;
        // Two different names both route to LookupVariable.
        if (GetName() == StringTable5.Lookup(-844386471)) {
            result = LookupVariable(target, args);
        } else if (GetName() == StringTable5.Lookup(-844386454)) {
            result = LookupVariable(target, args);
        } else if (GetName() == StringTable5.Lookup(-844372664)) {
            result = GetItem((object)target as MatchObject, args);
        } else if (GetName() == StringTable5.Lookup(-845028325)) {
            result = CollectMatches((object)target as MatchObject, args);
        } else if (GetName() == StringTable5.Lookup(-844709241)) {
            result = IsMatch((object)target as MatchObject, args);
        } else {
            // Any name not listed here throws, so adding a new operation needs a new branch.
            throw new ScriptException(StringTable5.Lookup(-844384525));
        }
        // The result is handed to the execution context before being returned to the caller.
        context.Resolve(result);
        return result;
    }
    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-844388269), GetName());
    }
}
/// <summary>
/// Static float helpers for curve work; CreateCurve returns null unless a subclass overrides it.
/// </summary>
abstract class CurveMath : ICurveFactory
{
    /// <summary>
    /// Relative tolerance used both for treating a discriminant as zero and for accepting cubic
    /// values as roots.
    /// </summary>
    private const float Epsilon = 1.4210855e-14f;

    /// <summary>
    /// Returns the number of real roots written into roots, which must hold at least two. With a ==
    /// 0 it falls back to the linear case.
    /// </summary>
    public static int SolveQuadratic(float a, float b, float c, float[] roots)
    {
        if (a == 0f)
        {
            return SolveLinear(b, c, roots);
        }
        float discriminant = b * b - 4f * a * c;
        // The test is relative to b squared, so when b is 0 only an exact zero discriminant counts
        // as a double root.
        if (Math.Abs(discriminant) <= Epsilon * b * b)
        {
            roots[0] = -b / (2f * a);
            return 1;
        }
        if (discriminant < 0f)
        {
            return 0;
        }
        discriminant = (float)Math.Sqrt(discriminant);
        // q takes the sign of b so b and the square root add instead of cancel; the two roots are
        // then 2c/q and q/(2a). Example: a=1, b=-3, c=2 gives discriminant 1, q=4, roots 1 and 2.
        float q = -(b + CopySign(discriminant, b));
        roots[0] = 2f * c / q;
        roots[1] = q / (2f * a);
        return 2;
    }

    /// <summary>
    /// Returns the magnitude of the first argument with the sign of the second; a sign of 0 counts
    /// as positive.
    /// </summary>
    public static float CopySign(float magnitude, float sign)
    {
        if (sign < 0f)
        {
            if (magnitude < 0f)
            {
                return magnitude;
            }
            return -magnitude;
        }
        if (!(magnitude > 0f))
        {
            return -magnitude;
        }
        return magnitude;
    }

    /// <summary>
    /// Finds the roots of a*t^3+b*t^2+c*t+d inside [0,1] and returns their count; roots needs room
    /// for three. The curve is sampled at 0, at any turning points strictly inside (0,1), and at 1,
    /// so each interval between samples is monotonic and holds at most one root.
    /// </summary>
    public static int FindCubicRoots(float a, float b, float c, float d, float[] roots)
    {
        float[] extrema = new float[2];
        // The turning points are the roots of the derivative 3a*t^2+2b*t+c.
        int extremaCount = SolveQuadratic(3f * a, 2f * b, c, extrema);
        float[] values = new float[4];
        float[] positions = new float[4];
        int count = 0;
        float t;
        values[count] = d;
        positions[count++] = 0f;
        switch (extremaCount)
        {
            case 1:
                t = extrema[0];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                break;
            case 2:
                // Turning points are sorted so positions stays in increasing t order.
                if (extrema[0] > extrema[1])
                {
                    float swap = extrema[0];
                    extrema[0] = extrema[1];
                    extrema[1] = swap;
                }
                t = extrema[0];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                t = extrema[1];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                break;
        }
        values[count] = a + b + c + d;
        positions[count++] = 1f;
        int found = 0;
        for (int i = 0; i < count - 1; i++)
        {
            float low = values[i];
            float lowT = positions[i];
            float high = values[i + 1];
            float highT = positions[i + 1];
            // An interval whose end values share a strict sign has no root and is skipped.
            if ((low < 0f && high < 0f) || (low > 0f && high > 0f))
            {
                continue;
            }
            // After the swap, low holds the non-positive end value, and lowT may then be larger
            // than highT.
            if (low > high)
            {
                float swap = low;
                low = high;
                high = swap;
                swap = lowT;
                lowT = highT;
                highT = swap;
            }
            // An end value already within relative Epsilon of zero is taken as the root itself.
            // When the upper value is the one at zero and it lies at the right end, the following
            // interval, which starts at that same point, is skipped.
            if (-low < Epsilon * high)
            {
                roots[found++] = lowT;
            }
            else if (high < -Epsilon * low)
            {
                roots[found++] = highT;
                if (highT == positions[i + 1])
                {
                    i++;
                }
            }
            else
            {
                // The stop tolerance scales with the value span of the interval.
                float tolerance = Epsilon * (high - low);
                int step;
                for (step = 0; step < 20; step++)
                {
                    float span = highT - lowT;
                    float range = high - low;
                    // Picks the point where the straight line between the end values crosses zero,
                    // scaled into 0.5%..99.5% of the span so it never lands on an end. Example:
                    // low=-1, high=3 gives fraction 0.25 and a step of 0.2525 of the span.
                    float mid = lowT + (float)(Math.Abs(low / range) * 99f + 0.5) * span / 100f;
                    float value = ((a * mid + b) * mid + c) * mid + d;
                    if (Math.Abs(value) < tolerance)
                    {
                        roots[found++] = mid;
                        break;
                    }
                    // The bracket keeps one end below zero and one above, which each step updates.
                    if (value < 0f)
                    {
                        lowT = mid;
                        low = value;
                    }
                    else
                    {
                        highT = mid;
                        high = value;
                    }
                }
                // After 20 steps without meeting the tolerance, the middle of the remaining
                // bracket is taken as the root.
                if (step == 20)
                {
                    roots[found++] = (lowT + highT) / 2f;
                }
            }
        }
        return found;
    }

    public virtual Curve CreateCurve(float t)
    {
        return null;
    }

    /// <summary>
    /// With a == 0 and b == 0 every t solves the equation; the method reports one root, 0.
    /// </summary>
    public static int SolveLinear(float a, float b, float[] roots)
    {
        if (a != 0f)
        {
            roots[0] = -b / a;
            return 1;
        }
        if (b == 0f)
        {
            roots[0] = 0f;
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Turns a quadratic Bezier of three x,y points into the equal cubic: the inner control points
    /// lie two thirds of the way from each end toward the quadratic control point. Input of any
    /// other length gives an empty array.
    /// </summary>
    public static float[] ElevateToCubic(float[] quad)
    {
        if (quad.Length != 6)
        {
            return new float[0];
        }
        float[] cubic = new float[8];
        cubic[0] = quad[0];
        cubic[1] = quad[1];
        cubic[2] = 0.33333334f * quad[0] + 0.6666667f * quad[2];
        cubic[3] = 0.33333334f * quad[1] + 0.6666667f * quad[3];
        cubic[4] = 0.6666667f * quad[2] + 0.33333334f * quad[4];
        cubic[5] = 0.6666667f * quad[3] + 0.33333334f * quad[5];
        cubic[6] = quad[4];
        cubic[7] = quad[5];
        return cubic;
    }

    internal static PointF Lerp(PointF from, PointF to, float t)
    {
        return new PointF(from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t);
    }

    /// <summary>
    /// Evaluates a cubic Bezier at t by repeated linear interpolation of the control points.
    /// </summary>
    public static PointF CubicBezierPoint(PointF p0, PointF p1, PointF p2, PointF p3, float t)
    {
        PointF a = Lerp(p0, p1, t);
        PointF b = Lerp(p1, p2, t);
        PointF c = Lerp(p2, p3, t);
        PointF ab = Lerp(a, b, t);
        PointF bc = Lerp(b, c, t);
        return Lerp(ab, bc, t);
    }

    /// <summary>
    /// Approximates a circle by eight quadratic arcs, each elevated to a cubic. Each arc runs
    /// between points on the circle at 45 degree steps, starting at (centerX+radius, centerY) and
    /// first moving toward smaller y; its middle control point is where the tangents at its two
    /// ends cross. Each arc ends where the next begins, closing the loop.
    /// </summary>
    public static List<float[]> CreateCircleCurves(float radius, float centerX, float centerY)
    {
        List<float[]> curves = new List<float[]>();
        curves.Add(ElevateToCubic(new float[] {
            centerX + radius, centerY,
            radius + centerX, -0.41421357f * radius + centerY,
            0.70710677f * radius + centerX, -0.70710677f * radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            0.70710677f * radius + centerX, -0.70710677f * radius + centerY,
            0.41421357f * radius + centerX, -radius + centerY,
            centerX, -radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            centerX, -radius + centerY,
            -0.41421357f * radius + centerX, -radius + centerY,
            -0.70710677f * radius + centerX, -0.70710677f * radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            -0.70710677f * radius + centerX, -0.70710677f * radius + centerY,
            -radius + centerX, -0.41421357f * radius + centerY,
            -radius + centerX, centerY }));
        curves.Add(ElevateToCubic(new float[] {
            -radius + centerX, centerY,
            -radius + centerX, 0.41421357f * radius + centerY,
            -0.70710677f * radius + centerX, 0.70710677f * radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            -0.70710677f * radius + centerX, 0.70710677f * radius + centerY,
            -0.41421357f * radius + centerX, radius + centerY,
            centerX, radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            centerX, radius + centerY,
            0.41421357f * radius + centerX, radius + centerY,
            0.70710677f * radius + centerX, 0.70710677f * radius + centerY }));
        curves.Add(ElevateToCubic(new float[] {
            0.70710677f * radius + centerX, 0.70710677f * radius + centerY,
            radius + centerX, 0.41421357f * radius + centerY,
            radius + centerX, centerY }));
        return curves;
    }

    /// <summary>
    /// Returns 0 for t outside [0,1]. When a &gt; b the formula is rearranged but gives the same
    /// value as a+(b-a)*t.
    /// </summary>
    internal static float SelectLerp(float a, float b, float t)
    {
        if (t < 0f || t > 1f)
        {
            return 0f;
        }
        if (a > b)
        {
            return b + (a - b) * (1f - t);
        }
        return a + (b - a) * t;
    }

    /// <summary>
    /// Splits a cubic Bezier of 8 floats at t and returns the first or second part. Bad length or t
    /// out of range gives eight zeros.
    /// </summary>
    public static float[] SplitBezier(float[] curve, float t, bool first)
    {
        if (curve.Length != 8 || t < 0f || t > 1f)
        {
            return new float[8];
        }
        float x0 = curve[0];
        float y0 = curve[1];
        float x1 = curve[2];
        float y1 = curve[3];
        float x2 = curve[4];
        float y2 = curve[5];
        float x3 = curve[6];
        float y3 = curve[7];
        float ax = SelectLerp(x0, x1, t);
        // The y values pass swapped arguments with 1-t, which by SelectLerp's rearrangement equals
        // interpolating from the first to the second value at t; x and y thus follow the same
        // split.
        float ay = SelectLerp(y1, y0, 1f - t);
        float bx = SelectLerp(x1, x2, t);
        float by = SelectLerp(y2, y1, 1f - t);
        float abx = SelectLerp(ax, bx, t);
        float aby = SelectLerp(by, ay, 1f - t);
        float cx = SelectLerp(x2, x3, t);
        float cy = SelectLerp(y3, y2, 1f - t);
        float bcx = SelectLerp(bx, cx, t);
        float bcy = SelectLerp(cy, by, 1f - t);
        float px = SelectLerp(abx, bcx, t);
        float py = SelectLerp(bcy, aby, 1f - t);
        if (first)
        {
            return new float[] { x0, y0, ax, ay, abx, aby, px, py };
        }
        return new float[] { px, py, bcx, bcy, cx, cy, x3, y3 };
    }

    /// <summary>
    /// Approximates the ellipse inside the given box with four cubic quarter arcs, going from the
    /// left point to the smaller-y point, then to the right point and the larger-y point and back.
    /// Control points sit kappa times the radius along the tangents at each end.
    /// </summary>
    public static List<float[]> CreateEllipseCurves(float x, float y, float width, float height)
    {
        float centerX = x + width / 2f;
        float centerY = y + height / 2f;
        float radiusX = width / 2f;
        float radiusY = height / 2f;
        float kappa = 0.5522848f;
        float offsetX = radiusX * kappa;
        float offsetY = radiusY * kappa;
        float right = centerX + radiusX;
        float bottom = centerY + radiusY;
        List<float[]> curves = new List<float[]>();
        curves.Add(new float[] {
            centerX - radiusX, centerY,
            centerX - radiusX, centerY - offsetY,
            centerX - offsetX, centerY - radiusY,
            centerX, centerY - radiusY });
        curves.Add(new float[] {
            centerX, centerY - radiusY,
            centerX + offsetX, centerY - radiusY,
            right, centerY - offsetY,
            right, centerY });
        curves.Add(new float[] {
            right, centerY,
            right, centerY + offsetY,
            centerX + offsetX, bottom,
            centerX, bottom });
        curves.Add(new float[] {
            centerX, bottom,
            centerX - offsetX, bottom,
            centerX - radiusX, centerY + offsetY,
            centerX - radiusX, centerY });
        return curves;
    }

    /// <summary>
    /// Returns a point at the same distance from origin but at angle baseAngle+angle in degrees,
    /// measured from zero rather than from origin. The base angle uses absolute offsets, so it lies
    /// between 0 and 90. Example: point (3,4), origin (0,0), angle 0 gives 53.13 degrees, distance
    /// 5, result (3,4).
    /// </summary>
    internal static PointF RotatePointByAngle(PointF point, PointF origin, float angle)
    {
        double dx = Math.Abs(point.X - origin.X);
        double dy = Math.Abs(point.Y - origin.Y);
        // With dx == 0 and dy > 0 the division gives infinity and the angle 90; with both zero it
        // gives NaN, and so does the result.
        double baseAngle = Math.Atan(dy / dx) * 180d / Math.PI;
        double distance = Math.Sqrt(Math.Pow(Convert.ToDouble(point.X - origin.X), 2d) + Math.Pow(Convert.ToDouble(point.Y - origin.Y), 2d));
        double x = distance * Math.Cos((baseAngle + angle) * Math.PI / 180d);
        double y = distance * Math.Sin((baseAngle + angle) * Math.PI / 180d);
        return new PointF((float)x, (float)y);
    }
}
/// <summary>
/// Page node: it checks that a size is present, opens a page in the writer, writes its children in
/// order and closes the page.
/// </summary>
sealed class PageLayout3 : ContentNode
{
    internal override void WriteTo(IPathWriter writer)
    {
        // Width and Height must both be set; otherwise nothing is written and the exception names
        // this node.
        if (!GetProperties().Contains(PropertyKey.Width) || !GetProperties().Contains(PropertyKey.Height))
        {
            throw new ArgumentException(StringTable5.Lookup(-844711321) + ToString());
        }
        // When a top margin is present, the whole property set goes to BeginPage as well.
        if (GetProperties().Contains(PropertyKey.TopMargin))
        {
            writer.BeginPage((float)GetProperties()[PropertyKey.Width], (float)GetProperties()[PropertyKey.Height], GetProperties());
        }
        else
        {
            writer.BeginPage((float)GetProperties()[PropertyKey.Width], (float)GetProperties()[PropertyKey.Height]);
        }
        // Merging runs before the children are written, so merged paragraphs are written in their
        // merged form.
        MergeParagraphs();
        foreach (ContentNode child in this)
        {
            child.WriteTo(writer);
        }
        writer.EndPage();
    }

    internal override void Apply(ref ActionReader reader, ref AttributeSet attributes)
    {
        // The same reader and attribute set are passed by ref to each child in turn, so a change
        // made by one child is seen by the next.
        foreach (ContentNode child in this)
        {
            child.Apply(ref reader, ref attributes);
        }
    }

    internal SizeF GetSize()
    {
        if (!GetProperties().Contains(PropertyKey.Width) || !GetProperties().Contains(PropertyKey.Height))
        {
            throw new ArgumentException(StringTable5.Lookup(-844711394));
        }
        return new SizeF((float)GetProperties()[PropertyKey.Width], (float)GetProperties()[PropertyKey.Height]);
    }

    /// <summary>
    /// Only runs when the export mode is 0 and paragraph merging is set to True. Example: children
    /// P1, P2, X, P3 try P2 into P1, while X breaks the chain so P3 starts a new one.
    /// </summary>
    private void MergeParagraphs()
    {
        ExportOptions2 options = AppContext.GetCurrent().GetExportOptions();
        if (options.GetMode() != 0 || options.GetParagraphMerging() != BooleanFlag.True)
        {
            return;
        }
        ParagraphBlock previous = null;
        foreach (ContentNode node in this)
        {
            ParagraphBlock paragraph = node as ParagraphBlock;
            if (paragraph == null || previous == null)
            {
                previous = paragraph;
            }
            else if (!previous.TryMergeWith(paragraph))
            {
                previous = paragraph;
            }
        }
    }
}
sealed class TrueLiteralNode : ValueValidator2
{
    /// <summary>
    /// Pushes the boolean true, wrapped as a VariantValue, onto the operand stack.
    /// </summary>
    public override void Accept(OperandStack stack)
    {
        stack.Push((VariantValue)true);
    }
}
sealed partial class ReportWriter2 : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class Marker : XmlElementRule
    {
        /// <summary>
        /// Four shared marker instances, each built from a looked-up name when the type is first
        /// used.
        /// </summary>
        public static ReportWriter2.Marker Alpha = new ReportWriter2.Marker(StringTable5.Lookup(-844215338));
        public static ReportWriter2.Marker Beta = new ReportWriter2.Marker(StringTable5.Lookup(-844215305));
        public static ReportWriter2.Marker Gamma = new ReportWriter2.Marker(StringTable5.Lookup(-844215416));
        public static ReportWriter2.Marker Delta = new ReportWriter2.Marker(StringTable5.Lookup(-844215390));
    }
}
sealed class NoOpHelpers
{
    internal static void Noop()
    {
    }
}
sealed class DictionaryWriter : CffFont
{
    /// <summary>
    /// Does nothing when there is no owner; otherwise it replaces the entry under one fixed key if
    /// present, or adds it, so the key is never duplicated.
    /// </summary>
    internal override void StoreValue(IFlowNode value)
    {
        if (GetOwner() != null)
        {
            INamedNodeCollection entries = GetOwner().GetEntries();
            if (entries.Contains(StringTable5.Lookup(-845038691)))
            {
                entries.Set(StringTable5.Lookup(-845038691), (PdfObject)value);
                return;
            }
            entries.Add(StringTable5.Lookup(-845038691), (PdfObject)value);
        }
    }
}
sealed class BufferedWriter : ChunkWriterBase
{
    /// <summary>
    /// Each chunk is written through at once; pendingCount counts calls, not bytes.
    /// </summary>
    public override void WriteBytes(byte[] data)
    {
        innerStream.Write(data);
        pendingCount++;
        if (pendingCount == batchSize)
        {
            // When a batch fills, the batch size grows until it reaches maxBatchSize, and the
            // counter restarts for the next batch.
            if (batchSize < maxBatchSize)
            {
                IncreaseBatchSize();
            }
            pendingCount = 0;
        }
    }
}
