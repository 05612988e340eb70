/*
 * Turns preset or custom shape geometry into GDI+ paths for rendering. A Geometry2D holds adjust
 * values, guide formulas, connection sites, a text rectangle and paths; a preset shape takes its
 * formulas and paths from a shared template in GeometryTemplate and keeps its own copy of the
 * adjust values. Every operand is a long that encodes a guide slot, a literal number or an adjust
 * value. CalculateGeometryGuides fills a table of guide values for a given size, and
 * PathEx.CreateGraphicsPath then reads coordinates from that table through GetCoordinate and
 * GetAngle. GeometryGuideEx parses guide formulas into encoded operands and writes them back as
 * text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Either a custom shape that owns its arrays, or a preset that points at a template and owns
    /// only its adjust values.
    /// </summary>
    internal class Geometry2D
    {
        /// <summary>
        /// Multiplying an angle value by this gives radians for Math.Sin, Math.Cos and Math.Tan,
        /// and dividing an Math.Atan2 result by it converts back; the guide-table slot 0 value the
        /// code names angle2pi is the full-circle angle in these units.
        /// </summary>
        private const double angleToRadianCoef = 2.9088820866572157E-07;

        /// <summary>
        /// Shared empty array assigned when a shape leaves Custom, so the handles are empty rather
        /// than null.
        /// </summary>
        internal static readonly AdjustHandle[] EmptyAdjustHandles = new AdjustHandle[0];
        /// <summary>
        /// Names of the built-in slots 0 to 10 of the guide table, in the order
        /// CalculateGeometryGuides fills them; CoordinateToString maps encoded slot references back
        /// to these names.
        /// </summary>
        internal static readonly string[] BuiltInNames = new string[] { "c", "w", "h", "ss", "ls", "hc", "vc", "l", "t", "r", "b" };

        /// <summary>
        /// Custom for shapes built with the full constructor; any other value means the geometry
        /// comes from m_template.
        /// </summary>
        private ShapeTypeEx m_preset = ShapeTypeEx.NotDefined;
        private Geometry2D m_template = null;

        /// <summary>
        /// Per-shape adjust values; an encoded operand above 27273042316900 selects entry (value -
        /// 27273042316900 - 1), so 27273042316901 is entry 0.
        /// </summary>
        internal AdjustValueEx[] m_adjustments;
        private ConnectionSite[] m_connSites;
        internal AdjustHandle[] m_adjustHandles;
        private GeometryGuideEx[] m_geomGuides;
        private PathEx[] m_paths;

        /// <summary>
        /// One-element arrays, set only when the constructor receives a top-left point; otherwise
        /// both stay null.
        /// </summary>
        internal AdjustmentPoint[] m_rectTopLeft;
        internal AdjustmentPoint[] m_rectBottomRight;

        /// <summary>
        /// Count of built-in slots, equal to the length of BuiltInNames; guide i of m_geomGuides
        /// lives at table slot numSV + i.
        /// </summary>
        internal const int numSV = 11;
        /// <summary>
        /// Encoding of the first guide: SpecialValueBaseIndex - (-27273042329612) - 1 = 11 = numSV,
        /// the table slot of guide 0; each further guide is one lower.
        /// </summary>
        internal const long GeometryGuideBaseIndex = (long)-27273042329612;
        /// <summary>
        /// Values below this refer to guide-table slot (SpecialValueBaseIndex - value - 1), so
        /// -27273042329601 is slot 0 ("c") and -27273042329602 is slot 1 ("w"); values from here up
        /// to 27273042316900 are literal numbers.
        /// </summary>
        internal const long SpecialValueBaseIndex = -27273042329600L;
        /// <summary>
        /// One above the literal ceiling 27273042316900 that the checks in this file use, that is,
        /// the encoding of adjust entry 0.
        /// </summary>
        internal const long AdjustValueBaseIndex = 27273042316901;

        internal static long AdjustableToLong(string value, IDictionary namesToIndex, ArrayList geomGuides)
        {
            if (value == "")
                return long.MaxValue;

            int i = 0, length = value.Length;

            while (i < length && value[i] == ' ')
                i++;
            int startPos = i;
            int sign = 1;

            if (value[i] == '-')
            {
                i++;
                sign = -1;

                while (i < length && value[i] == ' ')
                    i++;
            }
            else if (value[i] == '+')
            {
                i++;

                while (i < length && value[i] == ' ')
                    i++;
            }

            // Digits accumulate until the first non-digit; "-25" returns -25 without touching
            // namesToIndex.
            long number = 0L;
            while (i < length)
            {
                char c = value[i];
                if (c < '0' || c > '9')
                {
                    // The lookup uses the whole operand text, so a stored name is returned as is
                    // and any leading digits are ignored.
                    object o = namesToIndex[value];
                    if (o == null)
                    {
                        // Leading digits become the multiplier, 1 when there are none; trailing
                        // digits are read into rest as the divisor, 1 when there are none. For
                        // "2w" the new guide is MultiplyDivide(w, 2, 1).
                        if (number == 0)
                            number = 1;
                        length--;

                        long multiplier = 1L;
                        long rest = 0L;
                        while (i < length && value[length] >= '0' && value[length] <= '9')
                        {
                            rest += (value[length--] - 48) * multiplier;
                            multiplier *= 10;
                        }

                        if (rest == 0)
                        {
                            length++;
                            rest = 1;
                        }

                        string guideName = value.Substring(i, length - i);
                        // The slot is reserved before the recursive call below, so this guide gets
                        // a lower index than any guide that call creates; CalculateGeometryGuides
                        // copes by repeating passes until dependencies resolve.
                        geomGuides.Add(null);
                        // With one guide in the list the stored index is -1 - 11 = -12, which the
                        // return below turns into GeometryGuideBaseIndex, the first guide slot.
                        int pos = -geomGuides.Count - numSV;
                        o = pos;
                        namesToIndex[value] = pos;
                        geomGuides[geomGuides.Count - 1] =
                            new GeometryGuideEx(value, GeometryGuideOperationEx.MultiplyDivide, AdjustableToLong(guideName, namesToIndex, geomGuides), sign * number, rest, true);
                    }
                    // Stored indexes are negative for table slots and positive for adjust values;
                    // a built-in name stored as -1 - k maps to slot k, for example -1 gives slot
                    // 0.
                    int pos2 = (int)o;

                    if (pos2 < 0)
                    {
                        return pos2 + SpecialValueBaseIndex;
                    }
                    else
                    {
                        // Adjust indexes are stored 1-based: a stored 1 becomes 27273042316901,
                        // which GetValue reads as m_adjustments[0].
                        return pos2 + 27273042316900L;
                    }
                }
                else
                {
                    number = number * 10L + (c - '0');
                    i++;
                }
            }

            // Reached only when every remaining character was a digit.
            return sign * number;
        }

        /// <summary>
        /// Setting a preset loads its template and gives this shape its own adjust values;
        /// assigning Custom or the current value has no effect.
        /// </summary>
        internal ShapeTypeEx Preset
        {
            get
            {
                return m_preset;
            }
            set
            {
                if (m_preset == value || value == ShapeTypeEx.Custom)
                    return;

                // Leaving a custom geometry drops its formulas and paths, which now come from the
                // template.
                if (m_preset == ShapeTypeEx.Custom)
                {
                    m_adjustments = null;
                    m_connSites = null;
                    m_adjustHandles = EmptyAdjustHandles;
                    m_geomGuides = null;
                    m_paths = null;
                    m_rectTopLeft = null;
                    m_rectBottomRight = null;
                }

                m_preset = value;
                // GetTemplate returns null for any type that has no registered template; m_preset
                // is still changed, and the adjust values keep their previous contents.
                m_template = GeometryTemplate.GetTemplate(m_preset);
                if (m_template == null)
                    return;

                // A new AdjustValueEx is built for each entry, so this shape never shares adjust
                // objects with the template.
                m_adjustments = CopyAdjustValues(m_template.m_adjustments);
            }
        }

        /// <summary>
        /// Builds one GraphicsPath per path at the given position and size, or returns null when
        /// there are no paths. The guide table is computed once and shared by all paths. Formulas
        /// and paths come from the template for a preset, but `this` is passed on so that adjust
        /// values are read from this shape.
        /// </summary>
        internal GraphicsPath[] CreateShapeElements(float x, float y, float width, float height)
        {
            Geometry2D src = this;
            if (m_preset != ShapeTypeEx.Custom)
                src = m_template;

            PathEx[] paths = src.m_paths;
            if (paths.Length == 0)
                return null;

            GraphicsPath[] graphicsPaths = new GraphicsPath[paths.Length];
            GeometryRef[] guideValueFlags;
            double[] guideValues;
            CalculateGeometryGuides(width, height, out guideValueFlags, out guideValues);

            bool dummy;
            for (int i = 0; i < paths.Length; i++)
                graphicsPaths[i] = paths[i].CreateGraphicsPath(this, guideValues, guideValueFlags, x, y, width, height, out dummy);

            return graphicsPaths;
        }


        public Geometry2D() { }

        /// <summary>
        /// Creates a custom geometry; the arrays are kept as passed, not copied.
        /// </summary>
        public Geometry2D(AdjustValueEx[] adjustments, GeometryGuideEx[] geomGuides,
            ConnectionSite[] connSites, AdjustHandle[] adjustHandles, PathEx[] paths, AdjustmentPoint rectTopLeft, AdjustmentPoint rectBottomRight)
        {
            m_adjustments = adjustments;
            m_connSites = connSites;
            m_adjustHandles = adjustHandles;
            m_geomGuides = geomGuides;
            m_paths = paths;
            m_preset = ShapeTypeEx.Custom;

            if (rectTopLeft != null)
            {
                m_rectTopLeft = new AdjustmentPoint[1];
                m_rectTopLeft[0] = rectTopLeft;
                m_rectBottomRight = new AdjustmentPoint[1];
                m_rectBottomRight[0] = rectBottomRight;
            }
        }

        /// <summary>
        /// Builds a new AdjustValueEx from each template entry; an empty template array gives an
        /// empty result.
        /// </summary>
        internal static AdjustValueEx[] CopyAdjustValues(AdjustValueEx[] templateArr)
        {
            AdjustValueEx[] adjustments = new AdjustValueEx[templateArr.Length];
            for (int i = 0; i < templateArr.Length; i++)
                adjustments[i] = new AdjustValueEx(templateArr[i]);

            return adjustments;
        }

        /// <summary>
        /// Angle operands are stored in sixtieths of a thousandth of a degree; dividing by 60000
        /// gives the degrees that GraphicsPath.AddArc expects, so 5400000 becomes 90.
        /// </summary>
        internal float GetAngle(double[] guideValues, GeometryRef[] guideValueFlags, long value)
        {
            GeometryRef geomRef;
            float fValue = GetValue(guideValues, guideValueFlags, value, out geomRef);

            return fValue / 60000.0f;
        }

        /// <summary>
        /// Coordinates are returned unscaled; PathEx applies the path scale and offset.
        /// </summary>
        internal float GetCoordinate(double[] guideValues, GeometryRef[] guideValueFlags, long value)
        {
            GeometryRef geomRef = GeometryRef.None;
            float fValue = GetValue(guideValues, guideValueFlags, value, out geomRef);

            return fValue;
        }

        /// <summary>
        /// Decodes an operand into a table slot, a literal or an adjust value. A slot's flags are
        /// returned through geomRef, while literals and adjust values report None. A slot is read
        /// whether or not it has been calculated, so an unresolved guide reads as 0.
        /// </summary>
        internal float GetValue(double[] guideValues, GeometryRef[] guideValueFlags, long value, out GeometryRef geomRef)
        {
            geomRef = GeometryRef.None;
            if (value < SpecialValueBaseIndex)
            {
                geomRef = guideValueFlags[SpecialValueBaseIndex - value - 1];
                return (float)guideValues[SpecialValueBaseIndex - value - 1];
            }
            else if (value <= 27273042316900L)
                return value;
            else
                return m_adjustments[(int)(value - (long)27273042316900 - 1)].RawValue;
        }

        /// <summary>
        /// Fills the value table for a width and height: slots 0 to 10 hold the built-ins and later
        /// slots hold the guides in order. A guide whose operands are not yet calculated is skipped
        /// and retried in a later pass, so guides may refer forward. Passes stop when all guides
        /// are done or a pass resolves none; slots left unresolved keep 0 and no Calculated flag.
        /// </summary>
        internal void CalculateGeometryGuides(float width, float height, out GeometryRef[] guideValueFlags, out double[] guideValues)
        {
            Geometry2D topTemplate = this;
            if (m_preset != ShapeTypeEx.Custom)
                topTemplate = m_template;

            GeometryGuideEx[] geomGuides = topTemplate.m_geomGuides;

            guideValues = new double[geomGuides.Length + numSV];
            guideValueFlags = new GeometryRef[geomGuides.Length + numSV];

            // The edge slots carry side flags; a guide built from them inherits the flags by the
            // OR at the end of each calculation, so callers can tell which edges a value depends
            // on.
            guideValueFlags[7] = GeometryRef.Left;
            guideValueFlags[8] = GeometryRef.Top;
            guideValueFlags[9] = GeometryRef.Right;
            guideValueFlags[10] = GeometryRef.Bottom;

            const double angle2pi = 21600000.0;

            // remainingCount is the lowest unresolved slot in the current pass; the next pass
            // starts from it, since nothing below it still needs work.
            int remainingCount = 0;
            int prevRemCount = -1;

            int remainingGuides;
            for (int i = 0; i < numSV; i++)
                guideValueFlags[i] |= GeometryRef.Calculated;

            // For width 200 and height 100 the built-ins are c=21600000, w=200, h=100, ss=100,
            // ls=200, hc=100, vc=50, l=0, t=0, r=200, b=100.
            guideValues[0] = angle2pi;
            guideValues[1] = width;
            guideValues[2] = height;
            guideValues[3] = width > height ? height : width;
            guideValues[4] = width > height ? width : height;
            guideValues[5] = width / 2;
            guideValues[6] = height / 2;
            guideValues[7] = 0;
            guideValues[8] = 0;
            guideValues[9] = width;
            guideValues[10] = height;

            // Any non-zero value lets the first pass run.
            remainingGuides = 10;
            // Example: if guide slot 11 reads slot 12, pass one skips 11 (remainingCount becomes
            // 11) and computes 12; pass two starts at 11 and computes it, then no slot below the
            // end remains and the loop ends.
            while (remainingGuides > 0 && remainingCount < guideValues.Length)
            {
                prevRemCount = remainingCount;
                remainingCount = guideValues.Length;
                remainingGuides = 0;

                for (int i = System.Math.Max(prevRemCount, numSV); i < guideValues.Length; i++)
                {
                    if ((guideValueFlags[i] & GeometryRef.Calculated) == GeometryRef.Calculated)
                        continue;

                    GeometryGuideEx geomGuide = geomGuides[i - numSV];

                    GeometryRef geomRef1, geomRef2, geomRef3;
                    double data1 = GetDouble(guideValues, guideValueFlags, geomGuide.m_data1, out geomRef1);
                    double data2 = GetDouble(guideValues, guideValueFlags, geomGuide.m_data2, out geomRef2);
                    double data3 = GetDouble(guideValues, guideValueFlags, geomGuide.m_data3, out geomRef3);

                    // NaN from GetDouble means an operand slot is not calculated yet; the guide is
                    // left for a later pass.
                    if (double.IsNaN(data1) || double.IsNaN(data2) || double.IsNaN(data3))
                    {
                        if (i < remainingCount)
                            remainingCount = i;
                        continue;
                    }

                    // Unused operands were parsed as 0; for example a "val" guide reads only
                    // data1.
                    switch (geomGuide.m_operation)
                    {
                        case GeometryGuideOperationEx.MultiplyDivide:
                            guideValues[i] = data1 * data2 / data3;
                            break;
                        case GeometryGuideOperationEx.AddSubtract:
                            guideValues[i] = data1 + data2 - data3;
                            break;
                        case GeometryGuideOperationEx.AddDivide:
                            guideValues[i] = (data1 + data2) / data3;
                            break;
                        case GeometryGuideOperationEx.IfElse:
                            // Any positive condition selects data2; zero or a negative value
                            // selects data3.
                            guideValues[i] = data1 > 0 ? data2 : data3;
                            break;
                        case GeometryGuideOperationEx.Absolute:
                            guideValues[i] = System.Math.Abs(data1);
                            break;
                        case GeometryGuideOperationEx.ArcTan:
                            // Arguments go to Atan2 as (y = data2, x = data1), and the result is
                            // converted from radians back to angle units.
                            guideValues[i] = System.Math.Atan2(data2, data1) / angleToRadianCoef;
                            break;
                        case GeometryGuideOperationEx.CosineArcTan:
                            // data1 scaled by the cosine of the angle of the vector (x = data2, y
                            // = data3); the sine variant below uses the same vector.
                            guideValues[i] = data1 * System.Math.Cos(System.Math.Atan2(data3, data2));
                            break;
                        case GeometryGuideOperationEx.Cosine:
                            guideValues[i] = data1 * System.Math.Cos(data2 * angleToRadianCoef);
                            break;
                        case GeometryGuideOperationEx.MaximumValue:
                            guideValues[i] = System.Math.Max(data1, data2);
                            break;
                        case GeometryGuideOperationEx.MinimumValue:
                            guideValues[i] = System.Math.Min(data1, data2);
                            break;
                        case GeometryGuideOperationEx.Modulo:
                            // Length of the vector formed by all three operands.
                            guideValues[i] = System.Math.Sqrt(data1 * data1 + data2 * data2 + data3 * data3);
                            break;
                        case GeometryGuideOperationEx.PinTo:
                            // Clamps data2 between data1 and data3: with operands 0, 150, 100 the
                            // result is 100, and with 20, 10, 100 it is 20.
                            guideValues[i] = data1 > data2 ? data1 : (data2 > data3 ? data3 : data2);
                            break;
                        case GeometryGuideOperationEx.SineArcTan:
                            guideValues[i] = data1 * System.Math.Sin(System.Math.Atan2(data3, data2));
                            break;
                        case GeometryGuideOperationEx.Sine:
                            guideValues[i] = data1 * System.Math.Sin(data2 * angleToRadianCoef);
                            break;
                        case GeometryGuideOperationEx.SquareRoot:
                            guideValues[i] = System.Math.Sqrt(data1);
                            break;
                        case GeometryGuideOperationEx.Tangent:
                            guideValues[i] = data1 * System.Math.Tan(data2 * angleToRadianCoef);
                            break;
                        case GeometryGuideOperationEx.Value:
                            guideValues[i] = data1;
                            break;
                    }

                    // The Calculated flag lets later guides read this slot; the side flags of all
                    // three operands are combined.
                    guideValueFlags[i] = geomRef1 | geomRef2 | geomRef3 | GeometryRef.Calculated;
                    remainingGuides++;
                }
            }
        }

        /// <summary>
        /// Turns an encoded operand back into formula text: a guide name, a built-in name, a
        /// literal or an adjust name. For example -27273042329612 gives the name of guide 0,
        /// -27273042329601 gives "c", 42 gives "42" and long.MaxValue gives "".
        /// </summary>
        internal static string CoordinateToString(long value, GeometryGuideEx[] geomGuides, AdjustValueEx[] values)
        {
            if (value < SpecialValueBaseIndex)
            {
                if (value <= GeometryGuideBaseIndex)
                    return geomGuides[GeometryGuideBaseIndex - value].Name;

                // Slots 0 to 10 map to BuiltInNames by the same offset GetValue uses.
                return BuiltInNames[(-(long)27273042329601 - value)];
            }

            if (value <= 27273042316900L)
                return XmlConvert.ToString((int)value);

            // long.MaxValue lies above the literal range and marks an empty operand written by
            // AdjustableToLong.
            if (value == long.MaxValue)
                return "";

            return values[(int)(value - (long)27273042316900 - 1)].m_name;
        }

        /// <summary>
        /// Like GetValue, except that it returns NaN for a slot not yet calculated, which drives
        /// the retry passes in CalculateGeometryGuides.
        /// </summary>
        private double GetDouble(double[] guideValues, GeometryRef[] guideFlags, long coordinate, out GeometryRef geomRef)
        {
            geomRef = GeometryRef.None;
            if (coordinate > 27273042316900L)
                return m_adjustments[(int)(coordinate - (long)27273042316900 - 1)].RawValue;
            if (coordinate < SpecialValueBaseIndex)
            {
                int index = (int)(SpecialValueBaseIndex - coordinate - 1);
                // geomRef reports the slot's flags only once it is computed; adjust and literal
                // operands leave it None.
                if ((guideFlags[index] & GeometryRef.Calculated) == GeometryRef.Calculated)
                {
                    geomRef = guideFlags[index];
                    return guideValues[index];
                }
                else
                    return double.NaN;
            }
            else
                return coordinate;
        }
    }

    /// <summary>
    /// A single guide formula: an operation, up to three encoded operands and a name.
    /// m_autogenerated marks guides created from compound operands such as "2w".
    /// </summary>
    internal sealed class GeometryGuideEx
    {
        /// <summary>
        /// Operator tokens; the index in this array is cast to GeometryGuideOperationEx in
        /// ParseFormula and is also the index into ParametersCounts.
        /// </summary>
        private static string[] m_Names = new string[] {
            "*/", "+-", "+/", "?:", "abs", "at2", "cat2", "cos", "max", "min",
            "mod", "pin", "sat2", "sin", "sqrt", "tan", "val",
        };

        /// <summary>
        /// Used both ways: by token to get the index when parsing, and by index to get the token in
        /// GetFormula.
        /// </summary>
        private static readonly EnumDescriptor GeometryGuideOperationED = new EnumDescriptor(m_Names);

        private static readonly int[] ParametersCounts = new int[] {
            3, 3, 3, 3, 1, 2, 3, 2, 2, 2, 3, 3, 3, 2, 1, 2, 1
        };

        internal GeometryGuideOperationEx m_operation;
        internal long m_data1, m_data2, m_data3;
        internal bool m_autogenerated = false;
        internal string m_name;

        /// <summary>
        /// Bounds of the literal operand range; values outside it are slot or adjust encodings.
        /// </summary>
        internal const long minCoordinateValue = Geometry2D.SpecialValueBaseIndex;
        internal const long maxCoordinateValue = 27273042316900L;

        internal GeometryGuideEx(string name, string formula, IDictionary nameToIndex, ArrayList geomGuides)
        {
            m_name = name;

            int count;
            ParseFormula(formula, nameToIndex, geomGuides, out m_operation, out count, out m_data1, out m_data2, out m_data3);
        }

        internal GeometryGuideEx(string name, GeometryGuideOperationEx operation, long data1,
            long data2, long data3)
        {
            m_name = name;
            m_operation = operation;
            m_data1 = data1;
            m_data2 = data2;
            m_data3 = data3;
        }

        internal GeometryGuideEx(string name, GeometryGuideOperationEx operation,
            long data1, long data2, long data3, bool autogenerated)
            : this(name, operation, data1, data2, data3)
        {
            m_autogenerated = autogenerated;
        }

        internal static void ParseFormula(string formula, IDictionary nameToIndex, ArrayList geomGuides,
            out GeometryGuideOperationEx operation, out int parametersCount,
            out long data1, out long data2, out long data3)
        {
            int i = 0, length = formula.Length;
            while (i < length && formula[i] != ' ')
                i++;


            // The operator is the text up to the first space, so it must be separated from the
            // first operand.
            int opE = GeometryGuideOperationED[formula.Substring(0, i)];
            operation = (GeometryGuideOperationEx)((byte)opE);
            parametersCount = ParametersCounts[opE];

            data1 = ParseParam(formula, nameToIndex, geomGuides, ref i);

            if (parametersCount > 1)
            {
                int pos = i;
                data2 = ParseParam(formula, nameToIndex, geomGuides, ref pos);
                if (parametersCount > 2)
                {
                    int pos2 = pos;
                    data3 = ParseParam(formula, nameToIndex, geomGuides, ref pos2);
                }
                else
                    data3 = 0;
            }
            else
                data2 = data3 = 0;
        }


        /// <summary>
        /// Skips leading spaces, takes the token up to the next space and leaves pos after it, so
        /// successive calls walk the formula left to right. A missing token encodes as
        /// long.MaxValue.
        /// </summary>
        private static long ParseParam(string formula, IDictionary nameToIndex, ArrayList geomGuides, ref int pos)
        {
            int length = formula.Length;
            while (pos < length && formula[pos] == ' ')
                pos++;
            int begin = pos;

            while (pos < length && formula[pos] != ' ')
                pos++;

            return Geometry2D.AdjustableToLong(formula.Substring(begin, pos - begin), nameToIndex, geomGuides);
        }

        /// <summary>
        /// Inverse of ParseFormula: writes the token and then only as many operands as the
        /// operation uses, separated by single spaces.
        /// </summary>
        internal string GetFormula(GeometryGuideEx[] geomGuides, AdjustValueEx[] values)
        {
            StringBuilder sb = new StringBuilder(32);
            sb.Append(GeometryGuideOperationED[(int)m_operation]);
            int paramCount = ParametersCounts[(int)m_operation];
            sb.Append(" ");
            sb.Append(Geometry2D.CoordinateToString(m_data1, geomGuides, values));
            if (paramCount > 1)
            {
                sb.Append(" ");
                sb.Append(Geometry2D.CoordinateToString(m_data2, geomGuides, values));
                if (paramCount > 2)
                {
                    sb.Append(" ");
                    sb.Append(Geometry2D.CoordinateToString(m_data3, geomGuides, values));
                }
            }

            return sb.ToString();
        }

        public string Name
        {
            get { return m_name; }
        }
    }

    /// <summary>
    /// Registry of preset geometries keyed by ShapeTypeEx, filled once by the static constructor.
    /// </summary>
    internal class GeometryTemplate
    {
        private static Hashtable templates;

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so each shape type can be registered only once.
        /// </summary>
        static GeometryTemplate()
        {
            // Heart: with operand slots decoded as in GetValue, dx1 = w*49/48, dx2 = w*10/48, x1 =
            // hc - dx1, x4 = hc + dx1, y1 = t - hd3, hd3 = h/3, hd4 = h/4, 3cd4 = 16200000. The
            // path moves to (hc, hd4), draws one cubic Bezier to (hc, b) through (x3, y1) and (x4,
            // hd4), a second back to (hc, hd4) through (x1, hd4) and (x2, y1), and closes. The
            // text rectangle runs from (il, hd4) to (ir, ib), and its path width and height of 0
            // keep the guide values unscaled.
            templates = new Hashtable();

            //Heart
            AddGeometryTemplate(ShapeTypeEx.Heart, new Geometry2D
                (new AdjustValueEx[0],
                new GeometryGuideEx[] {
                    new GeometryGuideEx("dx1", GeometryGuideOperationEx.MultiplyDivide, -27273042329602L, (long)49, (long)48, false),
                    new GeometryGuideEx("dx2", GeometryGuideOperationEx.MultiplyDivide, -27273042329602L, (long)10, (long)48, false),
                    new GeometryGuideEx("x1", GeometryGuideOperationEx.AddSubtract, -27273042329606L, 0, -27273042329612, false),
                    new GeometryGuideEx("x2", GeometryGuideOperationEx.AddSubtract, -27273042329606L, 0, -27273042329613, false),
                    new GeometryGuideEx("x3", GeometryGuideOperationEx.AddSubtract, -27273042329606L, -27273042329613, 0, false),
                    new GeometryGuideEx("x4", GeometryGuideOperationEx.AddSubtract, -27273042329606L, -27273042329612, 0, false),
                    new GeometryGuideEx("y1", GeometryGuideOperationEx.AddSubtract, -27273042329609L, 0, -27273042329622, false),
                    new GeometryGuideEx("il", GeometryGuideOperationEx.MultiplyDivide, -27273042329602L, 1, 6, false),
                    new GeometryGuideEx("ir", GeometryGuideOperationEx.MultiplyDivide, -27273042329602L, 5, 6, false),
                    new GeometryGuideEx("ib", GeometryGuideOperationEx.MultiplyDivide, -27273042329603L, 2, 3, false),
                    new GeometryGuideEx("hd3", GeometryGuideOperationEx.MultiplyDivide, -27273042329603L, 1L, 3L, true),
                    new GeometryGuideEx("hd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329603L, 1L, 4L, true),
                    new GeometryGuideEx("3cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 3L, 4L, true),
                    new GeometryGuideEx("cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 1L, 4L, true)},
                new ConnectionSite[] {
                    new ConnectionSite(-27273042329606L, -27273042329623L, -27273042329624L),
                    new ConnectionSite(-27273042329606L, -27273042329611L, -27273042329625L)},
                null,
                new PathEx[] {
                    new PathEx(new PathCommandEx[] {
                        PathCommandEx.MoveTo, PathCommandEx.CubicBezierTo, PathCommandEx.CubicBezierTo, PathCommandEx.Close},
                        new long[] {
                            -27273042329606L, -27273042329623L, -27273042329616L, -27273042329618L, -27273042329617L,
                            -27273042329623L, -27273042329606L, -27273042329611L, -27273042329614L, -27273042329623L,
                            -27273042329615L, -27273042329618L, -27273042329606L, -27273042329623L}, 0, 0,
                            PathFillModeEx.Normal, true, true) },
                new AdjustmentPoint(-27273042329619L, -27273042329623L),
                new AdjustmentPoint(-27273042329620L, -27273042329621L)
                ));
        }

        private static void AddGeometryTemplate(ShapeTypeEx type, Geometry2D geometryTemplate)
        {
            templates.Add(type, geometryTemplate);
        }

        /// <summary>
        /// Hashtable returns null for a missing key, so unregistered types yield null.
        /// </summary>
        internal static Geometry2D GetTemplate(ShapeTypeEx type)
        {
            return (Geometry2D)templates[type];
        }
    }

    /// <summary>
    /// One drawable path: a command list plus a flat operand array consumed in order, with an
    /// optional own coordinate space of m_width by m_height.
    /// </summary>
    internal class PathEx
    {
        /// <summary>
        /// Operand counts per command: MoveTo and LineTo take 2, QuadBezierTo and ArcTo take 4,
        /// CubicBezierTo takes 6, Close takes none.
        /// </summary>
        internal long[] m_data;
        internal PathCommandEx[] m_commands;
        /// <summary>
        /// When greater than 0, path coordinates are scaled from this size to the requested size; 0
        /// means coordinates are already in output units.
        /// </summary>
        internal long m_width = 0;
        internal long m_height = 0;
        internal PathFillModeEx m_fillMode = PathFillModeEx.Normal;
        internal bool m_stroke = true;
        internal bool m_extrusionOk = true;

        internal PathEx(
            PathCommandEx[] pathCommands,
            long[] pathData,
            long width,
            long height,
            PathFillModeEx fillMode,
            bool stroke,
            bool extrusionOk)
        {
            m_width = width;
            m_height = height;
            m_commands = pathCommands;
            m_data = pathData;
            m_fillMode = fillMode;
            m_stroke = stroke;
            m_extrusionOk = extrusionOk;
        }

        /// <summary>
        /// Replays the commands into a new GraphicsPath, tracking the current point in cx, cy. Each
        /// point is an operand scaled by kx or ky and offset by tx or ty. hasClosedFigures reports
        /// whether any Close command was seen.
        /// </summary>
        public GraphicsPath CreateGraphicsPath(Geometry2D geometry, double[] guideValues, GeometryRef[] guideValueFlags, 
            float tx, float ty, float width, float height, out bool hasClosedFigures)
        {
            GraphicsPath path = new GraphicsPath();
            int pos = 0;

            float cx = 0, cy = 0;
            float x1, y1, x2, y2, x3, y3;

            long w = Width, h = Height;

            float kx = 1, ky = 1;
            // With m_width 100 and a requested width of 300, kx is 3, so an x operand of 50 lands
            // at tx + 150.
            if (m_width > 0)
                kx = width / w;

            if (m_height > 0)
                ky = height / h;

            hasClosedFigures = false;

            foreach (PathCommandEx command in m_commands)
            {
                switch (command)
                {
                    case PathCommandEx.Close:
                        path.CloseFigure();
                        hasClosedFigures = true;
                        break;
                    case PathCommandEx.MoveTo:
                        path.StartFigure();
                        cx = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        cy = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        break;
                    case PathCommandEx.LineTo:
                        x1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        path.AddLine(cx, cy, x1, y1);
                        cx = x1;
                        cy = y1;
                        break;
                    case PathCommandEx.ArcTo:
                        float wR = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx;
                        float hR = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky;
                        float stAng = geometry.GetAngle(guideValues, guideValueFlags, m_data[pos++]);
                        float swAng = geometry.GetAngle(guideValues, guideValueFlags, m_data[pos++]);

                        // Arcs whose radii sum to less than 0.005 are skipped and leave the
                        // current point unchanged.
                        if (System.Math.Abs(wR) + System.Math.Abs(hR) < 0.005f)
                            break;

                        // Prevents division by zero in the radius formula below.
                        if (0 == hR)
                            hR = 0.5f;

                        // When the path scales x and y differently, the start and sweep angles are
                        // remapped through the scaled ellipse so the arc ends where the scaled end
                        // point lies. The sweep keeps its original direction: if the raw sweep is
                        // -90 and the remapped difference is +270, the result is 270 - 360 = -90.
                        double angle = (stAng / 180.0f) * System.Math.PI;
                        double angR;
                        double x, y;
                        if (kx / ky < 0.9999 || kx / ky > 1.0001)
                        {
                            //calculate end of paths's arc in user coords space
                            angR = ((stAng + swAng) / 180.0f) * System.Math.PI;
                            x = System.Math.Cos(angle) * kx;
                            y = System.Math.Sin(angle) * ky;
                            //recalculate new start angle and radians in aspect ratio of rectangle
                            angle = System.Math.Atan2(y, x);
                            stAng = (float)((angle * 180.0f) / System.Math.PI);
                            x = System.Math.Cos(angR) * kx;
                            y = System.Math.Sin(angR) * ky;
                            angR = System.Math.Atan2(y, x);
                            float wAngR = (float)((angR * 180.0f) / System.Math.PI) - stAng;
                            if (swAng < 0 && wAngR > 0)
                                swAng = wAngR - 360;
                            else if (swAng > 0 && wAngR < 0)
                                swAng = wAngR + 360;
                            else
                                swAng = wAngR;
                        }

                        double cosA = System.Math.Cos(angle);
                        double sinA = System.Math.Sin(angle);

                        // Distance from the ellipse centre to the point on it at the start angle;
                        // the centre is then found by stepping back from the current point, so the
                        // arc starts at the current point.
                        double dr = System.Math.Sqrt(1 / ((cosA * cosA) / wR / wR + (sinA * sinA) / hR / hR));

                        x2 = (float)(cx - cosA * dr);
                        y2 = (float)(cy - sinA * dr);

                        path.AddArc(x2 - wR, y2 - hR, wR * 2, hR * 2, stAng, swAng);

                        // AddArc's end point is not computed here, so the current point is taken
                        // from the last point GDI+ added; it falls back to (0, 0) when the path
                        // has fewer than two points.
                        if (path.PointCount < 2)
                        {
                            cx = cy = 0;
                        }
                        else
                        {
                            PointF[] points = path.PathPoints;
                            int npoints = path.PointCount;
                            PointF p = points[npoints - 1];
                            cx = p.X;
                            cy = p.Y;
                        }
                        break;
                    // A quadratic curve is passed to AddBezier as a cubic whose control points lie
                    // two thirds of the way from each end toward the single control point.
                    case PathCommandEx.QuadBezierTo:
                        x1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        x2 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y2 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        path.AddBezier(cx, cy,
                            cx + (x1 - cx) * 2.0f / 3.0f, cy + (y1 - cy) * 2.0f / 3.0f,
                            x2 + (x1 - x2) * 2.0f / 3.0f, y2 + (y1 - y2) * 2.0f / 3.0f,
                            x2, y2);
                        cx = x2;
                        cy = y2;
                        break;
                    case PathCommandEx.CubicBezierTo:
                        x1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y1 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        x2 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y2 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        x3 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * kx + tx;
                        y3 = geometry.GetCoordinate(guideValues, guideValueFlags, m_data[pos++]) * ky + ty;
                        path.AddBezier(cx, cy, x1, y1, x2, y2, x3, y3);
                        cx = x3;
                        cy = y3;
                        break;
                }
            }

            return path;
        }

        /// <summary>
        /// Never less than 1, so the divisor stays positive.
        /// </summary>
        internal long Width
        {
            get { return m_width > 0 ? m_width : 1; }
        }

        internal long Height
        {
            get { return m_height > 0 ? m_height : 1; }
        }
    }

    /// <summary>
    /// Read-only view of the owning AutoShape's adjust values, read at each access.
    /// </summary>
    sealed class Adjustments
    {
        private readonly AutoShape owner;

        internal Adjustments(AutoShape autoShape)
        {
            this.owner = autoShape;
        }

        public int Count
        {
            // A null array reports 0 instead of throwing.
            get { return owner.adjustValues != null ? owner.adjustValues.Length : 0; }
        }

        public int this[int index]
        {
            get { return owner.adjustValues[index]; }
        }
    }
}
