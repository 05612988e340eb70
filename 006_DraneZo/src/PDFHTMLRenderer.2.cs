/*
 * Holds a tagged value that carries one of several kinds of data behind a Kind tag, with typed
 * getters that throw when the tag does not match and with equality, hashing and debug strings
 * built on that tag. Alongside it, a renderer turns a shape container's geometry into a bit plane.
 * Render sizes the plane, then can snap guide lists to whole pixels (alignGuides) and pull
 * geometry points onto them (snapPoints), then can rasterise the path (drawPath) by sampling lines
 * and cubic curves into pixels. Snapping changes the container's guides and geometry in place
 * before any drawing, so drawing sees the snapped coordinates. Switches and step sizes from
 * GlobalDefaults decide which stages run and how finely they sample.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Value of one of several kinds (array, bool, binary, dictionary, number, string, reference).
/// </summary>
internal struct PdfValue : IEquatable<PdfValue>
{
    /// <summary>
    /// Selects which data field is meaningful; every getter checks it before reading, and Equals,
    /// GetHashCode and ToString switch on it.
    /// </summary>
    internal readonly ValueKind Kind;
    /// <summary>array data</summary>
    private readonly PdfValue[] _array;
    /// <summary>bool data</summary>
    private readonly bool _bool;
    /// <summary>binary data</summary>
    private readonly Byte[] _bytes;
    /// <summary>dictionary data</summary>
    private readonly Dictionary<string, PdfValue> _dictionary;
    /// <summary>string data</summary>
    private readonly string _keyword;
    /// <summary>number data</summary>
    private readonly double _number;
    /// <summary>reference data</summary>
    private readonly SignatureKey _procedure;

    /// <summary>
    /// Each constructor sets Kind and its one data field and resets every other field, because a
    /// struct constructor must assign all fields; the getters then read only the field matching
    /// Kind.
    /// </summary>
    internal PdfValue(PdfValue[] a)
    {
        this.Kind = ValueKind.ARRAY;
        this._array = a;
        this._bool = false;
        this._bytes = null;
        this._dictionary = null;
        this._keyword = null;
        this._number = 0.0;
        this._procedure = null;
    }

    internal PdfValue(bool a)
    {
        this.Kind = ValueKind.BOOL;
        this._bool = a;
        this._array = null;
        this._bytes = null;
        this._dictionary = null;
        this._keyword = null;
        this._number = 0.0;
        this._procedure = null;
    }

    internal PdfValue(byte[] a)
    {
        this.Kind = ValueKind.BINARY;
        this._bytes = a;
        this._array = null;
        this._bool = false;
        this._dictionary = null;
        this._keyword = null;
        this._number = 0.0;
        this._procedure = null;
    }

    internal PdfValue(System.Collections.Generic.Dictionary<string, PdfValue> a)
    {
        this.Kind = ValueKind.DICTIONARY;
        this._dictionary = a;
        this._array = null;
        this._bool = false;
        this._bytes = null;
        this._keyword = null;
        this._number = 0.0;
        this._procedure = null;
    }

    internal PdfValue(int a)
    {
        this.Kind = ValueKind.INT;
        this._number = a;
        this._array = null;
        this._bool = false;
        this._bytes = null;
        this._dictionary = null;
        this._keyword = null;
        this._procedure = null;
    }

    internal PdfValue(double a)
    {
        this.Kind = ValueKind.DOUBLE;
        this._number = a;
        this._array = null;
        this._bool = false;
        this._bytes = null;
        this._dictionary = null;
        this._keyword = null;
        this._procedure = null;
    }

    internal PdfValue(string a)
    {
        this.Kind = ValueKind.KEYWORD;
        this._keyword = a;
        this._array = null;
        this._bool = false;
        this._bytes = null;
        this._dictionary = null;
        this._number = 0.0;
        this._procedure = null;
    }

    internal PdfValue(SignatureKey a)
    {
        this.Kind = ValueKind.PROCEDURE;
        this._procedure = a;
        this._array = null;
        this._bool = false;
        this._bytes = null;
        this._dictionary = null;
        this._keyword = null;
        this._number = 0.0;
    }

    /// <summary>
    /// INT and DOUBLE share the _number field, so the numeric getters accept either kind.
    /// </summary>
    internal bool IsNumber()
    {
        if (this.Kind == ValueKind.INT || this.Kind == ValueKind.DOUBLE)
            return true;
        return false;
        
    }

    /// <summary>
    /// The typed getters throw a plain Exception when Kind differs, so callers check Kind (or
    /// IsNumber) first.
    /// </summary>
    internal PdfValue[] GetArray()
    {
        if (this.Kind != ValueKind.ARRAY)
            throw new Exception();
        return this._array;
    }

    internal bool GetBool()
    {
        if (this.Kind != ValueKind.BOOL)
            throw new Exception();
        return this._bool;
        
    }

    internal byte[] GetBytes()
    {
        if (this.Kind != ValueKind.BINARY)
            throw new Exception();
        return this._bytes;
    }

    internal System.Collections.Generic.Dictionary<string, PdfValue> GetDictionary()
    {
        if (this.Kind != ValueKind.DICTIONARY)
            throw new Exception();
        return this._dictionary;
        
    }

    internal string GetString()
    {
        if (this.Kind != ValueKind.KEYWORD)
            throw new Exception();
        return this._keyword;
    }

    /// <summary>
    /// Accepts DOUBLE values too and truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    internal int GetInt()
    {
        if (this.IsNumber() == false)
            throw new Exception();
        return (int)this._number;
        
    }

    internal double GetDouble()
    {
        if (this.IsNumber() == false)
            throw new Exception();
        return this._number;
        
    }

    /// <summary>
    /// Narrows the shared number to float, so digits beyond float precision are lost.
    /// </summary>
    internal float GetFloat()
    {
        return (float)this.GetDouble();
        
    }

    internal SignatureKey GetReference()
    {
        if (this.Kind != ValueKind.PROCEDURE)
            throw new Exception();
        return this._procedure;
    }



    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public bool Equals(PdfValue other)
    {
        // Kinds must match before any data is compared, so an INT 1 and a DOUBLE 1.0 are unequal
        // even though both store 1.0.
        if (this.Kind != other.Kind)
            return false;

        switch (this.Kind)
        {
            case ValueKind.NULL:
                return true;
            case ValueKind.ARRAY:
                // Arrays, byte buffers and dictionaries compare by reference through
                // object.Equals, so two separately built arrays with equal contents are unequal.
                return object.Equals(_array, other._array);
            case ValueKind.BOOL:
                return this._bool == other._bool;
            case ValueKind.BINARY:
                return object.Equals(_bytes, other._bytes);
            case ValueKind.DICTIONARY:
                return object.Equals(_dictionary, other._dictionary);
            case ValueKind.INT:
            case ValueKind.DOUBLE:
                // double.Equals treats NaN as equal to NaN, unlike the == operator.
                return this._number.Equals(other._number);
            case ValueKind.KEYWORD:
                return this._keyword == other._keyword;
            case ValueKind.PROCEDURE:
                return object.Equals(_procedure, other._procedure);
            default:
                throw new InvalidOperationException("Missing PSValueType");
        }
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="T:System.Object" /> to compare with this instance.
    /// </param>
    /// <returns>
    /// true if the specified <see cref="T:System.Object" /> is equal to this instance;
    /// otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is PdfValue)
        {
            var aNotBoxed = (PdfValue)obj;
            return this.Equals(aNotBoxed);
        }

        return false;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data
    /// structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // Hashes the same data Equals compares, using the reference hash for arrays, bytes and
        // dictionaries, so equal values hash equally; Kind is left out, so an INT and a DOUBLE
        // holding the same number share a hash.
        switch (this.Kind)
        {
            case ValueKind.NULL:
                return this.Kind.GetHashCode();
            case ValueKind.ARRAY:
                return this._array == null ? 0 : this._array.GetHashCode();
            case ValueKind.BOOL:
                return this._bool.GetHashCode();
            case ValueKind.BINARY:
                return this._bytes == null ? 0 : this._bytes.GetHashCode();
            case ValueKind.DICTIONARY:
                return this._dictionary == null ? 0 : this._dictionary.GetHashCode();
            case ValueKind.INT:
            case ValueKind.DOUBLE:
                return this._number.GetHashCode();
            case ValueKind.KEYWORD:
                return this._keyword == null ? 0 : this._keyword.GetHashCode();
            case ValueKind.PROCEDURE:
                return this._procedure == null ? 0 : this._procedure.GetHashCode();

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="a">A.</param>
    /// <param name="b">The b.</param>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static bool operator ==(PdfValue a, PdfValue b)
    {
        // Both operators delegate to Equals, so they follow its kind-first,
        // reference-for-containers rules.
        PdfValue bNotBoxed = b;
        return a.Equals(bNotBoxed);
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="a">A.</param>
    /// <param name="b">The b.</param>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static bool operator !=(PdfValue a, PdfValue b)
    {
        PdfValue bNotBoxed = b;
        return !a.Equals(bNotBoxed);
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        switch (this.Kind)
        {
            case ValueKind.NULL:
                return "PSValue.NULL";
            case ValueKind.ARRAY:
                return ToStringHelper(GetArray());
            case ValueKind.BOOL:
                return GetBool() ? "PSValue.Bool(true)" : "PSValue.Bool(false)";
            case ValueKind.DICTIONARY:
                return ToStringHelper(GetDictionary());
            case ValueKind.INT:
            case ValueKind.DOUBLE:
                // The "f" format with invariant culture prints two decimals and a dot, so INT 3
                // and DOUBLE 3.0 both print as 3.00.
                return this.GetDouble().ToString("f", CultureInfo.InvariantCulture);
            case ValueKind.KEYWORD:
                return "PSValue.Str(" + GetString();
            case ValueKind.PROCEDURE:
                return this.GetReference().Name;

            case ValueKind.BINARY:
            default:
                // BINARY values and any kind not listed print as an empty string.
                return string.Empty;
        }
    }

    /// <summary>
    /// Calls ToString on each element, so nested arrays and dictionaries are rendered recursively.
    /// </summary>
    private static string ToStringHelper(PdfValue[] array)
    {
        List<string> stringArray = new List<string>(array.Length);

        foreach (PdfValue value in array)
        {
            stringArray.Add(value.ToString());
        }
        return "PSValue.Array(" + string.Join(", ", stringArray) + ")";
    }
    private static string ToStringHelper(Dictionary<string, PdfValue> hash)
    {
        string key;

        List<string> stringArray = new List<string>(hash.Count);

        // Entries appear in the dictionary's enumeration order, each as the key followed by its
        // value's own string.
        foreach (string key_loopVariable in hash.Keys)
        {
            key = key_loopVariable;
            stringArray.Add("PSValue.Str(" + key + ", " + hash[key].ToString());
        }

        return "PSValue.Dict{" + string.Join(", ", stringArray) + "}";
    }
}

/// <summary>
/// Renders the geometry of a shape container onto a bit plane.
/// </summary>
internal sealed class PageRenderer8
{

    /// <summary>
    /// Source of geometry and guide lists; snapping rewrites its points and guides in place.
    /// </summary>
    private ShapeContainer m_container;
    /// <summary>
    /// Resolution handed to the BitPlane and used by ToUnits with fltZoom.
    /// </summary>
    private int defaultDpi;
    private double fltZoom;

    ///<summary>
    ///Constructor class <see cref="PageRenderer8"/>
    ///</summary>
    public PageRenderer8(ShapeContainer container, int dpi, double zoom)
    {
        m_container = container;
        defaultDpi = dpi;
        fltZoom = zoom;
    }

    /// <summary>
    /// Creates the bit plane and draws the container's geometry on it.
    /// </summary>
    public BitPlane Render()
    {
        // A length u in container units maps to u * size / divisor pixels throughout, with divisor
        // taken from the container's GetZOrder.
        BitPlane plane = new BitPlane(defaultDpi, fltZoom);
        int divisor = m_container.GetZOrder();
        double size = plane.GetSizeInPixels();
        // The product is truncated to int before the integer division, so both steps drop
        // fractions: left 10, size 2.5 and divisor 4 give 25 / 4 = 6; GetZOrder must be nonzero
        // here.
        plane.SetCursorX((int)(m_container.GetLeft() * size) / divisor);
        plane.SetCursorY((int)(m_container.GetTop() * size) / divisor);
        plane.SetMarkerLevel((int)(m_container.GetOffsetX() * size) / divisor);

        // Runs only when enabled and the container has at least one guide list; all lists are
        // aligned before any point is snapped, because snapX reads the Delta values that
        // alignGuides sets.
        if (GlobalDefaults.GetInstance().GetEnabled())
        {
            if (m_container.GetTransform().Count > 0)
            {
                foreach (NodeList3 guides in m_container.GetTransform())
                {
                    alignGuides(guides, plane);
                }
                snapPoints(m_container.GetGeometry().GetItems());
            }
        }

        // Drawing comes after snapping, so the path is rasterised from the moved coordinates.
        if (GlobalDefaults.GetInstance().GetSmoothing())
        {
            drawPath(m_container.GetGeometry(), plane, divisor, size);
        }

        return plane;
    }

    /// <summary>
    /// Converts a coordinate to device units
    /// </summary>
    /// <param name="val">coordinate</param>
    public double ToUnits(double val)
    {
        // Device units per point at 72 points per inch: zoom 1 and 144 dpi give 2, so val 36 with
        // z-order 1 returns 72. The result is truncated to a whole number but returned as a
        // double.
        double gnRez = fltZoom * defaultDpi / 72.0;
        return (int)(val * gnRez / m_container.GetZOrder());
    }

    /// <summary>
    /// Walks the path items keeping a current point: moves only reset it, lines and curves draw
    /// from it and leave it at their end point.
    /// </summary>
    private void drawPath(CloneableCollection path, BitPlane pic, int divisor, double size)
    {
        // The current point starts at (0,0), so a path whose first item draws rather than moves
        // begins its stroke at the origin.
        double x0 = 0.0;
        double y0 = 0.0;

        foreach (ICloneableVector art in path.GetItems())
        {
            // The type tests are separate ifs, not else-if, so an item matching several of these
            // types runs each matching block in turn, each starting from the point the previous
            // block left.
            Point2D3 move = art as Point2D3;
            if (move != null)
            {
                x0 = move.GetX();
                y0 = move.GetY();
            }

            Point2D2 line = art as Point2D2;
            if (line != null)
            {
                lineTo(pic, size, divisor, x0, y0, line.GetX(), line.GetY());
                x0 = line.GetX();
                y0 = line.GetY();
            }

            Point2D point = art as Point2D;
            if (point != null)
            {
                lineTo(pic, size, divisor, x0, y0, point.GetX(), point.GetY());
                x0 = point.GetX();
                y0 = point.GetY();
            }

            Transform2D curve = art as Transform2D;
            if (curve != null)
            {
                DrawCurve(pic, size, divisor, x0, y0, curve.GetX1(), curve.GetY1(), curve.GetX2(), curve.GetY2(), curve.GetX3(), curve.GetY3());
                x0 = curve.GetX3();
                y0 = curve.GetY3();
            }
        }
    }

    /// <summary>
    /// Samples the segment at fixed steps along x, or along y when it is vertical, and hands each
    /// sample with its direction of travel to pointTo.
    /// </summary>
    private void lineTo(BitPlane pic, double size, int divisor, double x0, double y0, double xflt, double yflt)
    {
        double t, yy;
        int count = 0;
        double xPrev = 0.0;
        double yPrev = 0.0;
        // Sampling interval in container units; it must be positive or the loops below never reach
        // the end point.
        double step = GlobalDefaults.GetInstance().GetRatio();

        if (x0 != xflt)
        {
            t = x0;
            // The condition walks toward xflt in either direction and includes the end: from 0 to
            // 1 with step 0.25 it samples 0, 0.25, 0.5, 0.75 and 1.
            while (xflt > x0 ? t <= xflt : t >= xflt)
            {
                // Linear interpolation gives y for the sampled x, which is defined here because x0
                // differs from xflt.
                double y = (yflt - y0) * ((t - x0) / (xflt - x0)) + y0;

                // The first two samples only seed xPrev and yPrev; plotting starts at the third,
                // so the 0 to 1 example plots 0.5, 0.75 and 1, and a segment shorter than two
                // steps plots nothing.
                if (count > 1)
                    pointTo(pic, size, divisor, t, y, t > xPrev, y > yPrev);

                xPrev = t;
                yPrev = y;
                count++;

                t += xflt > x0 ? step : -step;
            }
            return;
        }

        // Vertical segment: x stays at x0 and y is stepped instead. When both endpoints coincide
        // the loop runs once and plots nothing.
        yy = y0;
        while (yflt > y0 ? yy <= yflt : yy >= yflt)
        {
            if (count > 1)
                pointTo(pic, size, divisor, x0, yy, x0 > xPrev, yy > yPrev);

            xPrev = x0;
            yPrev = yy;
            count++;

            yy += yflt > y0 ? step : -step;
        }
    }

    /// <param name="pic">bit plane to draw on</param>
    public void DrawCurve(BitPlane pic, double size, int divisor, double x0, double y0, double x1f, double y1f, double x2f, double y2f, double x3f, double y3f)
    {
        // Samples a cubic curve from (x0,y0) through control points 1 and 2 to point 3 at evenly
        // spaced t and plots samples with curvePointTo.
        double x, y, t;
        double xx = 0.0, yy = 0.0;
        double xa, xb, xc, ya, yb, yc;
        int steps;
        double dt;

        // Converts the control points to power-basis coefficients so x(t) = xc t³ + xb t² + xa t +
        // x0; at t = 1 the sum is x3, so the last sample lands on the end point.
        xa = 3.0 * (x1f - x0);
        ya = 3.0 * (y1f - y0);
        xb = 3.0 * (x2f - x1f) - xa;
        yb = 3.0 * (y2f - y1f) - ya;
        xc = (x3f) - x0 - xa - xb;
        yc = (y3f) - y0 - ya - yb;

        // dt = 1 / (steps - 1) makes t run from 0 to 1 inclusive: 5 steps give t = 0, 0.25, 0.5,
        // 0.75 and 1. steps must be at least 2 for dt to be finite.
        steps = (int)GlobalDefaults.GetInstance().GetMaxScale();
        dt = 1.0 / (steps - 1.0);
        for (int i = 0; i < steps; i++)
        {
            t = i * dt;
            x = xc * Math.Pow(t, 3) + xb * Math.Pow(t, 2) + xa * t + x0;
            y = yc * Math.Pow(t, 3) + yb * Math.Pow(t, 2) + ya * t + y0;

            // As in lineTo, the first two samples only seed the previous point in xx and yy;
            // plotting starts at the third.
            if (i > 1)
                curvePointTo(pic, size, divisor, x, y, x > xx, y > yy);

            xx = x;
            yy = y;
        }
    }

    private static void pointTo(BitPlane pic, double size, int divisor, double x, double y, bool xGreater, bool yGreater)
    {
        // The debug switch inverts both direction flags, which swaps the threshold rule used for
        // each direction.
        if (GlobalDefaults.GetInstance().GetDebug())
        {
            xGreater = !xGreater;
            yGreater = !yGreater;
        }

        // Scales to pixels and keeps the absolute fractional parts, which decide whether the
        // sample sets its truncated pixel.
        double x2 = x * size / divisor;
        double y2 = y * size / divisor;
        double xf = Math.Abs(x2 - (int)(x2));
        double yf = Math.Abs(y2 - (int)(y2));

        // Each direction of travel has its own fractional thresholds: moving right and down, x2 =
        // 12.4 and y2 = 7.3 give xf 0.4 > 0.2 and yf 0.3 < 0.5, so pixel (12, 7) is set.
        if (yGreater && xGreater)
        {
            if (xf > 0.2 && yf < 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
        else if (yGreater && !xGreater)
        {
            if (xf > 0.3 && yf > 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
        else if (!yGreater && xGreater)
        {
            if (xf < 0.7 && yf < 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
        else if (!yGreater && !xGreater)
        {
            if (xf < 0.9 && yf > 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
    }

    /// <summary>
    /// Same scaling and direction rules as pointTo, with thresholds tuned for curve samples.
    /// </summary>
    private static void curvePointTo(BitPlane pic, double size, int divisor, double x, double y, bool xGreater, bool yGreater)
    {
        if (GlobalDefaults.GetInstance().GetDebug())
        {
            xGreater = !xGreater;
            yGreater = !yGreater;
        }

        var x2 = x * size / divisor;
        var y2 = y * size / divisor;
        var xf = System.Math.Abs(x2 - (int)(x2));
        var yf = System.Math.Abs(y2 - (int)(y2));

        if (yGreater && xGreater)
        {
            // Moving right and down, a sample in the left half of its pixel sets that pixel, while
            // one in the right half sets the pixel one row lower: x2 = 5.7 and y2 = 3.1 set (5,
            // 4).
            if (xf > 0.2 && xf <= 0.5 && yf < 0.3)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
            else if (xf > 0.5 && yf < 0.3)
            {
                pic.SetPixel((int)x2, ((int)y2) + 1);
            }
        }
        else if (yGreater && !xGreater)
        {
            if (xf > 0.5 && yf > 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
        else if (!yGreater && xGreater)
        {
            if (xf < 0.7 && yf < 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
        else if (!yGreater && !xGreater)
        {
            if (xf < 0.6 && yf > 0.5)
            {
                pic.SetPixel((int)x2, (int)y2);
            }
        }
    }

    /// <summary>
    /// Pulls each geometry point that has a guide list onto that list's guides, changing the points
    /// in place.
    /// </summary>
    private void snapPoints(ElementList10 items)
    {
        foreach (ICloneableVector art in items)
        {
            // The continue statements make the first matching type win, in the order Point2D3,
            // Point2D2, Transform2D, Point2D, which differs from the order drawPath tests.
            Point2D3 move = art as Point2D3;
            if (move != null)
            {
                // Items without a guide list are left unchanged.
                if (move.GetOwner() == null) continue;
                // Y is snapped first because snapX matches partner points by Y, and it must see
                // the snapped value.
                move.SetY(snapY(move, move.GetOwner(), move.GetY()));
                move.SetX(snapX(move, move.GetOwner(), move.GetX(), move.GetY(), m_container.GetGeometry().GetItems()));
                continue;
            }

            Point2D2 line = art as Point2D2;
            if (line != null)
            {
                if (line.GetAnchor() == null) continue;
                line.SetY(snapY(line, line.GetAnchor(), line.GetY()));
                line.SetX(snapX(line, line.GetAnchor(), line.GetX(), line.GetY(), m_container.GetGeometry().GetItems()));
                continue;
            }

            Transform2D curve = art as Transform2D;
            if (curve != null)
            {
                if (curve.GetOwner() == null) continue;
                // All three curve points are snapped against the curve's guide list, each Y before
                // its X.
                curve.SetY1(snapY(curve, curve.GetOwner(), curve.GetY1()));
                curve.SetX1(snapX(curve, curve.GetOwner(), curve.GetX1(), curve.GetY1(), m_container.GetGeometry().GetItems()));
                curve.SetY2(snapY(curve, curve.GetOwner(), curve.GetY2()));
                curve.SetX2(snapX(curve, curve.GetOwner(), curve.GetX2(), curve.GetY2(), m_container.GetGeometry().GetItems()));
                curve.SetY3(snapY(curve, curve.GetOwner(), curve.GetY3()));
                curve.SetX3(snapX(curve, curve.GetOwner(), curve.GetX3(), curve.GetY3(), m_container.GetGeometry().GetItems()));
                continue;
            }

            Point2D point = art as Point2D;
            if (point != null && point.GetTag() != null)
            {
                point.SetY(snapY(point, point.GetTag(), point.GetY()));
                point.SetX(snapX(point, point.GetTag(), point.GetX(), point.GetY(), m_container.GetGeometry().GetItems()));
            }
        }
    }

    /// <summary>
    /// Returns the snapped x for one point. A point inside a segment's bounds is constrained to it;
    /// with snapping on, a point outside can instead be paired with another item mirrored across
    /// the segment, and both then shift by the segment's Delta.
    /// </summary>
    private double snapX(ICloneableVector point, NodeList3 guides, double x, double y, ElementList10 items)
    {
        double limit;

        foreach (Annotation3 node in guides)
        {
            Segment2 segment = node as Segment2;
            if (segment == null) continue;

            // Inside bounds wins at once: the first such segment constrains x and no later guide
            // is examined.
            if (segment.IsWithinBounds(x))
                return segment.ConstrainOffset(x);

            // With snapping off, only the bounds check above applies.
            if (!GlobalDefaults.GetInstance().GetSnapping()) continue;

            double offset;
            bool before;
            distanceTo(segment, x, out offset, out before);

            foreach (ICloneableVector other in items)
            {
                // The point itself is skipped by reference, so it can never pair with itself.
                if (object.ReferenceEquals(other, point)) continue;

                double otherOffset;
                bool otherBefore;
                limit = GlobalDefaults.GetInstance().GetLimit();

                Point2D3 move = other as Point2D3;
                if (move != null)
                {
                    if (!DoubleComparer.IsWithinTolerance(y, move.GetY(), limit)) continue;
                    distanceTo(segment, move.GetX(), out otherOffset, out otherBefore);
                    // A partner must lie within limit of the same y, on the other side of the
                    // segment and at an equal distance within limit.
                    if (before == otherBefore || !DoubleComparer.IsWithinTolerance(Math.Abs(offset), Math.Abs(otherOffset), limit)) continue;

                    // The partner is moved too, and the first match ends the search, so each call
                    // shifts at most one other item.
                    move.SetX(move.GetX() + segment.GetDelta());
                    return x + segment.GetDelta();
                }

                Point2D2 line = other as Point2D2;
                if (line != null)
                {
                    if (!DoubleComparer.IsWithinTolerance(y, line.GetY(), limit)) continue;
                    distanceTo(segment, line.GetX(), out otherOffset, out otherBefore);
                    if (before == otherBefore || !DoubleComparer.IsWithinTolerance(Math.Abs(offset), Math.Abs(otherOffset), limit)) continue;

                    line.SetX(line.GetX() + segment.GetDelta());
                    return x + segment.GetDelta();
                }

                // Transform2D items and other types never act as partners here.
                Point2D p = other as Point2D;
                if (p != null && DoubleComparer.IsWithinTolerance(y, p.GetY(), limit))
                {
                    distanceTo(segment, p.GetX(), out otherOffset, out otherBefore);
                    if (before != otherBefore && DoubleComparer.IsWithinTolerance(Math.Abs(offset), Math.Abs(otherOffset), limit))
                    {
                        p.SetX(p.GetX() + segment.GetDelta());
                        return x + segment.GetDelta();
                    }
                }
            }
        }

        return x;
    }

    /// <summary>
    /// Reports which side of the segment a value lies on and its gap: with start 10 and length 5,
    /// value 8 gives before with distance 2 and value 17 gives after with distance 2, making the
    /// two mirror partners.
    /// </summary>
    private static void distanceTo(Segment2 segment, double value, out double distance, out bool before)
    {
        before = false;
        if (value < segment.GetStart())
        {
            before = true;
            distance = segment.GetStart() - value;
            return;
        }

        // A value inside the segment gives a negative distance here.
        distance = value - (segment.GetStart() + segment.GetLength());
    }

    /// <summary>
    /// Returns y constrained by the first ScrollAnimator whose bounds contain it, or y unchanged;
    /// Segment2 guides are ignored for y.
    /// </summary>
    private static double snapY(ICloneableVector point, NodeList3 guides, double y)
    {
        foreach (Annotation3 node in guides)
        {
            ScrollAnimator animator = node as ScrollAnimator;
            if (animator == null || !animator.IsWithinBounds(y)) continue;
            return animator.ConstrainOffset(y);
        }

        return y;
    }

    /// <summary>
    /// Snaps each guide so one of its ends lies on a whole pixel and, when antialiasing, trims its
    /// extent to a whole number of pixels, storing the shift in Offset or Delta for later snapping.
    /// </summary>
    private void alignGuides(NodeList3 guides, BitPlane pic)
    {
        int divisor = m_container.GetZOrder();
        double size = pic.GetSizeInPixels();
        // Width of one pixel in container units: divisor 1 and size 2 give 0.5.
        double step = divisor / size;

        foreach (Annotation3 node in guides)
        {
            ScrollAnimator animator = node as ScrollAnimator;
            if (animator != null)
            {
                double start = animator.GetOrigin() * size / divisor;
                double startRounded = Math.Round(start);
                double end = (animator.GetOrigin() + animator.GetVelocity()) * size / divisor;
                double endRounded = Math.Round(end);
                double tolerance = GlobalDefaults.GetInstance().GetTolerance();
                bool snappedStart;

                // The endpoint already closer to a whole pixel is the one snapped: origin 3.2 and
                // velocity 4.9 with size 2 and divisor 1 give start 6.4 (off 0.4) and end 16.2
                // (off 0.2), so the end is snapped.
                if (Math.Abs(start - startRounded) < Math.Abs(end - endRounded))
                {
                    // The tolerance is signed along the velocity, so it moves the snapped start
                    // toward the guide's far end.
                    if (animator.GetVelocity() < 0.0)
                        tolerance = -tolerance;
                    animator.SetPosition(divisor * startRounded / size + tolerance);
                    animator.SetOffset(animator.GetPosition() - animator.GetOrigin());
                    snappedStart = true;
                }
                else
                {
                    if (animator.GetVelocity() > 0.0)
                        tolerance = -tolerance;
                    // Subtracting the velocity puts the far end on the rounded pixel; in the
                    // example position becomes 8 - 4.9 = 3.1 before tolerance, giving an offset of
                    // -0.1 less tolerance.
                    animator.SetPosition(divisor * endRounded / size - animator.GetVelocity() + tolerance);
                    animator.SetOffset(animator.GetPosition() - animator.GetOrigin());
                    snappedStart = false;
                }

                // Trimming runs only with antialiasing on and a guide longer than one pixel.
                if (!GlobalDefaults.GetInstance().GetAntialias() || !(Math.Abs(animator.GetLength()) > step)) continue;

                // count is the whole number of pixels in the length, and trimming happens only
                // when the remainder is under half a pixel: with step 0.5, length 2.2 gives count
                // 4 and remainder 0.2, so velocity becomes 2.0 minus limit, while length 2.4
                // leaves a remainder of 0.4 and is not trimmed.
                int count = (int)(animator.GetLength() / step);
                if (count <= 0 || !(animator.GetLength() - count * step < step / 2.0)) continue;

                animator.SetVelocity(count * step - GlobalDefaults.GetInstance().GetLimit());
                if (animator.GetLength() < 0.0)
                    animator.SetVelocity(-animator.GetVelocity());

                // When the start was snapped, the position stays and only the far end moves with
                // the new velocity.
                if (snappedStart) continue;

                // When the end was snapped, the position is moved by the gap between the length
                // and the new velocity, in the length's direction.
                double diff = Math.Abs(animator.GetLength() - animator.GetVelocity());
                animator.SetPosition(animator.GetPosition() + (animator.GetLength() > 0.0 ? diff : -diff));
                continue;
            }

            // Segments follow the same scheme, with Start, Step, Position and Delta in place of
            // Origin, Velocity, Position and Offset.
            Segment2 segment = node as Segment2;
            if (segment != null)
            {
                double start = segment.GetStart() * size / divisor;
                double startRounded = Math.Round(start);
                double end = (segment.GetStart() + segment.GetStep()) * size / divisor;
                double endRounded = Math.Round(end);
                double tolerance = GlobalDefaults.GetInstance().GetTolerance();
                bool snappedStart;

                if (Math.Abs(start - startRounded) < Math.Abs(end - endRounded))
                {
                    if (segment.GetStep() < 0.0)
                        tolerance = -tolerance;
                    segment.SetPosition(divisor * startRounded / size + tolerance);
                    segment.SetDelta(segment.GetPosition() - segment.GetStart());
                    snappedStart = true;
                }
                else
                {
                    if (segment.GetStep() > 0.0)
                        tolerance = -tolerance;
                    segment.SetPosition(divisor * endRounded / size - segment.GetStep() + tolerance);
                    segment.SetDelta(segment.GetPosition() - segment.GetStart());
                    snappedStart = false;
                }

                // Same whole-pixel trimming as for animators, written as nested conditions instead
                // of continue.
                if (GlobalDefaults.GetInstance().GetAntialias() && Math.Abs(segment.GetLength()) > step)
                {
                    int count = (int)(segment.GetLength() / step);
                    if (count > 0 && segment.GetLength() - count * step < step / 2.0)
                    {
                        segment.SetStep(count * step - GlobalDefaults.GetInstance().GetLimit());
                        if (segment.GetLength() < 0.0)
                            segment.SetStep(-segment.GetStep());

                        if (!snappedStart)
                        {
                            double diff = Math.Abs(segment.GetLength() - segment.GetStep());
                            segment.SetPosition(segment.GetPosition() + (segment.GetLength() > 0.0 ? diff : -diff));
                        }
                    }
                }
            }
        }
    }
}
