/*
 * Measures, moves and builds layout items, and supplies small text, number and list helpers for a
 * layout engine. Geometry is read through a type switch over BoxLayout, PolylineShape,
 * VisitableNode4 curves, LayoutBlock and BaseOffset containers. The container case recurses into
 * the children and folds their extremes. The public gap, extent and span methods and
 * MoveRight/MoveDown all go through GetBoundary; moving a leaf reads its current edge and then
 * writes it back shifted through SetLeft or SetBottom. The static layoutDirection sets the
 * vertical sense of every fold: under TextAlignment2.Left the top is the largest Y and the bottom
 * the smallest, otherwise the reverse, so SetLayoutDirection must run before measuring. The
 * translations dictionary is the other shared state: LoadTranslations fills it and
 * LookupTranslation reads it under hashed keys.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Text;

internal sealed class LayoutUtils
{
    /// <summary>
    /// Immutable open/close character pair with three ready-made instances; IndexOfNthDelimiter and
    /// FindMatchingDelimiter take one to know which characters to scan for.
    /// </summary>
    internal sealed class DelimiterPair
    {
        public static readonly LayoutUtils.DelimiterPair Braces = new LayoutUtils.DelimiterPair('{', '}');
        public static readonly LayoutUtils.DelimiterPair Parentheses = new LayoutUtils.DelimiterPair('(', ')');
        public static readonly LayoutUtils.DelimiterPair Brackets = new LayoutUtils.DelimiterPair('[', ']');
        private readonly char closeChar;
        private readonly char openChar;

        internal DelimiterPair(char open, char close)
        {
            this.openChar = open;
            this.closeChar = close;
        }

        public char GetCloseChar()
        {
            return this.closeChar;
        }
        public char GetOpenChar()
        {
            return this.openChar;
        }
    }

    /// <summary>
    /// Value/symbol pairs for ToRomanNumeral, which walks them in the order Register adds them, so
    /// that order, not the field order, decides the output.
    /// </summary>
    private sealed class RomanNumeral
    {
        private static readonly LayoutUtils.RomanNumeral Hundred = new LayoutUtils.RomanNumeral(100, StringDecoder2.GetString(1580565778));
        private static readonly LayoutUtils.RomanNumeral FourHundred = new LayoutUtils.RomanNumeral(400, StringDecoder2.GetString(1579558915));
        private static readonly LayoutUtils.RomanNumeral NineHundred = new LayoutUtils.RomanNumeral(900, StringDecoder2.GetString(1580396346));
        private static readonly LayoutUtils.RomanNumeral FiveHundred = new LayoutUtils.RomanNumeral(500, StringDecoder2.GetString(1580717241));
        private static readonly LayoutUtils.RomanNumeral One = new LayoutUtils.RomanNumeral(1, StringDecoder2.GetString(1580727643));
        private static readonly LayoutUtils.RomanNumeral Four = new LayoutUtils.RomanNumeral(4, StringDecoder2.GetString(1581209361));
        private static readonly LayoutUtils.RomanNumeral Nine = new LayoutUtils.RomanNumeral(9, StringDecoder2.GetString(1581072289));
        private static readonly LayoutUtils.RomanNumeral Fifty = new LayoutUtils.RomanNumeral(50, StringDecoder2.GetString(1580565978));
        private static readonly LayoutUtils.RomanNumeral Thousand = new LayoutUtils.RomanNumeral(1000, StringDecoder2.GetString(1580565970));
        private static readonly LayoutUtils.RomanNumeral Five = new LayoutUtils.RomanNumeral(5, StringDecoder2.GetString(1580565914));
        private static readonly LayoutUtils.RomanNumeral Ten = new LayoutUtils.RomanNumeral(10, StringDecoder2.GetString(1580565930));
        private static readonly LayoutUtils.RomanNumeral Ninety = new LayoutUtils.RomanNumeral(90, StringDecoder2.GetString(1579559030));
        private static readonly LayoutUtils.RomanNumeral Forty = new LayoutUtils.RomanNumeral(40, StringDecoder2.GetString(1579559001));
        /// <summary>
        /// Filled once by the static constructor; GetAll hands out this same list, so callers see
        /// the registration order.
        /// </summary>
        private static readonly List<LayoutUtils.RomanNumeral> all = new List<LayoutUtils.RomanNumeral>();
        private readonly int value;
        private readonly string symbol;

        /// <summary>
        /// Static field initializers run before this body, so every numeral field already holds its
        /// instance when Register adds it.
        /// </summary>
        static RomanNumeral()
        {
            LayoutUtils.RomanNumeral.Register();
        }

        private RomanNumeral(int value, string symbol)
        {
            this.value = value;
            this.symbol = symbol;
        }

        /// <summary>
        /// Adds the numerals in strictly descending value order, subtractive pairs included (1000,
        /// 900, 500, 400, ...). The greedy loop in ToRomanNumeral depends on this: with a smaller
        /// value listed before a larger one, the larger symbol would never be emitted.
        /// </summary>
        private static void Register()
        {
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Thousand);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.NineHundred);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.FiveHundred);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.FourHundred);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Hundred);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Ninety);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Fifty);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Forty);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Ten);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Nine);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Five);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.Four);
            LayoutUtils.RomanNumeral.all.Add(LayoutUtils.RomanNumeral.One);
        }

        public static IEnumerable<LayoutUtils.RomanNumeral> GetAll()
        {
            return LayoutUtils.RomanNumeral.all;
        }
        public int GetValue()
        {
            return this.value;
        }
        public string GetSymbol()
        {
            return this.symbol;
        }
    }

    /// <summary>
    /// Picks which edge GetBoundary measures. The plain kinds use the item geometry. The Logical
    /// kinds first use a LayoutBox container rectangle when its size is non-negative. The
    /// WithOutDescent kinds force includeDescent to false, and UpWithAscent makes BoxLayout report
    /// ComputeLeft().
    /// </summary>
    public enum BoundaryKind
    {
        Up,
        Down,
        Left,
        Right,
        UpWithAscent,
        DownWithOutDescent,
        DownWithOutDescentLogical,
        UpLogical,
        DownLogical,
        LeftLogical,
        RightLogical
    }

    public static char[] WhitespaceChars;
    public static byte[] ResourceBytes;
    /// <summary>
    /// Keys are the hash strings built by MakeKey from two texts, not the texts themselves;
    /// LoadTranslations writes the entries and LookupTranslation reads them.
    /// </summary>
    private static readonly IDictionary<string, string> translations;
    /// <summary>
    /// Read by every vertical measurement and by SetBottom; comparing it with TextAlignment2.Left
    /// chooses between Min and Max when folding Y values, and the sign of height offsets.
    /// </summary>
    private static TextAlignment2 layoutDirection;

    static LayoutUtils()
    {
        LayoutUtils.translations = new Dictionary<string, string>();
    }

    /// <summary>
    /// Changes global state used by all later top/bottom calculations, so set it before measuring
    /// or moving items; values already measured are not recomputed.
    /// </summary>
    public static void SetLayoutDirection(TextAlignment2 direction)
    {
        LayoutUtils.layoutDirection = direction;
    }
    /// <summary>
    /// The array length comes from Count at call time, and CopyTo fills it from index 0.
    /// </summary>
    public static T[] CopyToArray<T>(IList<T> source)
    {
        T[] array = new T[source.Count];
        source.CopyTo(array, 0);
        return array;
    }
    /// <summary>
    /// Appends the items to the end of target in their current order, one Add per item.
    /// </summary>
    public static void AddShifted<T>(IList<T> target, IList<T> items)
    {
        foreach (T item in items)
        {
            target.Add(item);
        }
    }
    /// <summary>
    /// Inserts each item at an index that grows by one, so the block keeps its order: target [a,
    /// d], items [b, c], index 1 gives [a, b, c, d].
    /// </summary>
    public static void InsertShifted<T>(IList<T> target, IList<T> items, int index)
    {
        foreach (T item in items)
        {
            target.Insert(index++, item);
        }
    }
    /// <summary>
    /// Clamps indexes past the end to the last sample, so samples [1, 2, 3] with index 7 gives 3;
    /// an empty array still throws, because Length - 1 is -1.
    /// </summary>
    public static float ReadSample(float[] samples, int index)
    {
        if (index >= samples.Length)
        {
            return samples[samples.Length - 1];
        }
        return samples[index];
    }
    /// <summary>
    /// Finds the occurrence-th closing character of pair and returns the position just after it, or
    /// -1. Only the closing character is searched; an occurrence of 1 or less returns the first
    /// one. Example: "a)b)c" with Parentheses and occurrence 2 finds index 1, then index 3, and
    /// returns 4.
    /// </summary>
    public static int IndexOfNthDelimiter(string text, LayoutUtils.DelimiterPair pair, int occurrence)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        ValidationHelpers.ThrowIfNull(pair, StringDecoder2.GetString(1580698809));
        char closeChar = pair.GetCloseChar();
        int index = text.IndexOf(closeChar);
        for (int i = 0; i < occurrence - 1 && index != -1; i++)
        {
            index = text.IndexOf(closeChar, index + 1);
        }
        if (index != -1)
        {
            return ++index;
        }
        return -1;
    }
    public static List<ParseResult> CreateEllipseItems(float centerX, float centerY, float diameter, RgbaColor color)
    {
        // A circle is the equal-radius case of BuildEllipseShapes, so the diameter is halved for
        // both radii.
        return LayoutUtils.BuildEllipseShapes(centerX, centerY, diameter / 2f, diameter / 2f, color);
    }
    /// <summary>
    /// Approximates an ellipse with 256 triangles. Even slots hold 256 points on the unit circle,
    /// and odd slots hold points on the tangent line halfway between two neighbours. The unit shape
    /// is scaled, rotated and translated, and each triangle joins a circle point, its tangent point
    /// and the next circle point.
    /// </summary>
    public static List<ParseResult> BuildEllipseShapes(float centerX, float centerY, float radiusX, float radiusY, RgbaColor color)
    {
        double[] xs = new double[512];
        double[] ys = new double[512];
        double rotation = 0.0;
        // Converts degrees to radians; with 0 degrees the Rotate call in the second loop returns
        // each point unchanged.
        rotation = 3.1415926535897931 * rotation / 180.0;
        xs[0] = 1.0;
        ys[0] = 0.0;
        // The first tangent point is (1, tan(pi/256)): on the tangent at angle 0 and in the
        // direction of angle pi/256, halfway to the next circle point at angle 2*pi/256.
        xs[1] = 1.0;
        ys[1] = Math.Tan(3.1415926535897931 / 256.0);
        // Rotating the two seed points by i*pi/128 for i = 1..255 fills slots 2i and 2i+1, so slot
        // 2 sits at angle pi/128 and slot 510 at 255*pi/128, one step short of the full turn.
        for (int i = 1; i < 256; i++)
        {
            double angle = (double)i * 3.1415926535897931 / 128.0;
            double[] rotated = LayoutUtils.Rotate(xs[0], ys[0], angle);
            xs[2 * i] = rotated[0];
            ys[2 * i] = rotated[1];
            rotated = LayoutUtils.Rotate(xs[1], ys[1], angle);
            xs[2 * i + 1] = rotated[0];
            ys[2 * i + 1] = rotated[1];
        }
        // Order matters: scaling before rotation keeps radiusX and radiusY along the ellipse's own
        // axes, and the centre is added last so the rotation turns about the centre.
        for (int j = 0; j < 512; j++)
        {
            xs[j] *= (double)radiusX;
            ys[j] *= (double)radiusY;
            double[] point = LayoutUtils.Rotate(xs[j], ys[j], rotation);
            xs[j] = point[0] + (double)centerX;
            ys[j] = point[1] + (double)centerY;
        }
        List<ParseResult> list;
        ElementFactory uri = ShapeFactory5.GetInstance();
        list = new List<ParseResult>();
        // k runs over the even slots 0..510; the modulo closes the ring, so the last triangle (k =
        // 510) ends on slot 0 instead of indexing past 511.
        for (int k = 0; k < 511; k += 2)
        {
            VisitableNode4 curveSegment = uri.CreateTriangle((float)xs[k], (float)ys[k], (float)xs[k + 1], (float)ys[k + 1], (float)xs[(k + 2) % 512], (float)ys[(k + 2) % 512], color);
            list.Add(curveSegment);
        }

        return list;
    }

    /// <summary>
    /// Only surrounding whitespace is ignored: " {x} " is true, and "{" alone is false because its
    /// last character is the same '{'.
    /// </summary>
    public static bool IsBraced(string text)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        text = text.Trim();
        if (text.Length == 0)
        {
            return false;
        }
        char first = text[0];
        char last = text[text.Length - 1];
        if (first == '{')
        {
            return last == '}';
        }
        return false;
    }

    /// <summary>
    /// Uses the Logical kinds, so LayoutBox containers with a non-negative height give the edges;
    /// Math.Abs makes the result independent of layoutDirection.
    /// </summary>
    public static float GetLogicalVerticalGap(IList<ParseResult> items, bool includeDescent)
    {
        return Math.Abs(LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.UpLogical) - LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.DownLogical, includeDescent));
    }
    /// <summary>
    /// Same gap from the item geometry alone; includeDescent only changes the bottom edge.
    /// </summary>
    public static float GetVerticalGap(IList<ParseResult> items, bool includeDescent)
    {
        return Math.Abs(LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up) - LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Down, includeDescent));
    }
    public static float GetVerticalGap(ParseResult item, bool includeDescent)
    {
        return Math.Abs(LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Up) - LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Down, includeDescent));
    }
    /// <summary>
    /// An empty list gives 0 here, while the other list measurements throw in GetBoundary.
    /// </summary>
    public static float GetHorizontalExtent(IList<ParseResult> items)
    {
        if (items.Count == 0)
        {
            return 0f;
        }
        return LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.RightLogical) - LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.LeftLogical);
    }
    public static float GetHorizontalExtent(ParseResult item)
    {
        return LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.RightLogical) - LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.LeftLogical);
    }
    /// <summary>
    /// No empty check: an empty list reaches GetBoundary and throws ArgumentException.
    /// </summary>
    public static float GetHorizontalSpan(IList<ParseResult> items)
    {
        return LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Right) - LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Left);
    }
    public static float GetHorizontalSpan(ParseResult item)
    {
        return LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Right) - LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Left);
    }
    /// <summary>
    /// The two-argument overloads always measure with descent included.
    /// </summary>
    public static float GetBoundary(IList<ParseResult> items, LayoutUtils.BoundaryKind kind)
    {
        return LayoutUtils.GetBoundary(items, kind, true);
    }
    public static float GetBoundary(ParseResult item, LayoutUtils.BoundaryKind kind)
    {
        return LayoutUtils.GetBoundary(item, kind, true);
    }

    /// <summary>
    /// Only items[0] is examined, so an empty list throws. The search is depth-first: the item
    /// itself if it is an instance of type (subclasses included), else the first match among a
    /// BaseOffset's children in child order, else null.
    /// </summary>
    public static ParseResult FindFirstOfType(IList<ParseResult> items, Type type)
    {
        ParseResult result = items[0];
        if (type.IsInstanceOfType(result))
        {
            return result;
        }
        if (!(result is BaseOffset))
        {
            return null;
        }
        BaseOffset container = (BaseOffset)result;
        for (int i = 0; i < container.ChildCount(); i++)
        {
            // Each child is wrapped in a one-element list so the same method can recurse on it.
            List<ParseResult> list = new List<ParseResult>();
            list.Add(container[i]);
            if ((result = LayoutUtils.FindFirstOfType(list, type)) != null)
            {
                return result;
            }
        }
        return null;
    }
    /// <summary>
    /// The key is derived as in LoadTranslations; an absent pair returns a fixed fallback string
    /// instead of throwing.
    /// </summary>
    public static string LookupTranslation(string name, string context)
    {
        ValidationHelpers.ThrowIfNull(name, StringDecoder2.GetString(1580696750));
        ValidationHelpers.ThrowIfNull(context, StringDecoder2.GetString(1580697098));
        string key = LayoutUtils.MakeKey(name, context);
        if (LayoutUtils.translations.ContainsKey(key))
        {
            return LayoutUtils.translations[key];
        }
        return StringDecoder2.GetString(1579504422);
    }
    /// <summary>
    /// The style must equal the fixed bold text exactly (ordinal and case-sensitive); any other
    /// value, empty included, gives Regular.
    /// </summary>
    public static System.Drawing.FontStyle ParseBoldStyle(string style)
    {
        ValidationHelpers.ThrowIfNull(style, StringDecoder2.GetString(1579452966));
        if (!StringDecoder2.GetString(1580711592).Equals(style))
        {
            return FontStyle.Regular;
        }
        return FontStyle.Bold;
    }
    /// <summary>
    /// Same exact comparison as ParseBoldStyle, against the fixed italic text.
    /// </summary>
    public static System.Drawing.FontStyle ParseItalicStyle(string style)
    {
        ValidationHelpers.ThrowIfNull(style, StringDecoder2.GetString(1580671371));
        if (!StringDecoder2.GetString(1580711608).Equals(style))
        {
            return FontStyle.Regular;
        }
        return FontStyle.Italic;
    }

    public static bool EndsWithSpace(string text)
    {
        return LayoutUtils.EndsWithChar(text, ' ');
    }
    /// <summary>
    /// Greedy conversion over the descending numeral list: each value is subtracted and its symbol
    /// appended while it still fits. Example: 1994 takes 1000, 900, 90 and 4, in that order. Values
    /// outside 1..3999 throw before any work.
    /// </summary>
    public static string ToRomanNumeral(int number)
    {
        if (number >= 4000 || number < 1)
        {
            throw new global::System.ArgumentException(StringDecoder2.GetString(1579452981));
        }
        StringBuilder stringBuilder = new StringBuilder(10);
        LayoutUtils.RomanNumeral numeral;
        foreach (LayoutUtils.RomanNumeral current in LayoutUtils.RomanNumeral.GetAll())
        {
            numeral = current;
            while (number >= numeral.GetValue())
            {
                number -= numeral.GetValue();
                stringBuilder.Append(numeral.GetSymbol());
            }
        }

        return stringBuilder.ToString();
    }
    /// <summary>
    /// True when text starts and ends with one of eleven fixed opener/closer pairs. Since
    /// &amp;&amp; binds tighter than ||, each parenthesised pair is tested as a unit. The first
    /// pair also needs a length above 1 and text not ending in a second marker. The fourth, whose
    /// opener and closer are the same, likewise rejects text ending in another marker.
    /// </summary>
    public static bool IsDelimitedLiteral(string text)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
        return text.StartsWith(StringDecoder2.GetString(1580711834)) && (text.EndsWith(StringDecoder2.GetString(1580711834)) && text.Length > 1 && !text.EndsWith(StringDecoder2.GetString(1581234395))) || (text.StartsWith(StringDecoder2.GetString(1581234405)) && text.EndsWith(StringDecoder2.GetString(1581179724)) || (text.StartsWith(StringDecoder2.GetString(1579506043)) && text.EndsWith(StringDecoder2.GetString(1579505924)) || (text.StartsWith(StringDecoder2.GetString(1580838770)) && text.EndsWith(StringDecoder2.GetString(1580838770)) && !text.EndsWith(StringDecoder2.GetString(1579453139)) || (text.StartsWith(StringDecoder2.GetString(1580465923)) && text.EndsWith(StringDecoder2.GetString(1580465946)) || (text.StartsWith(StringDecoder2.GetString(1579507299)) && text.EndsWith(StringDecoder2.GetString(1579507205)) || (text.StartsWith(StringDecoder2.GetString(1579507245)) && text.EndsWith(StringDecoder2.GetString(1579507258)) || (text.StartsWith(StringDecoder2.GetString(1579507393)) && text.EndsWith(StringDecoder2.GetString(1579507438)) || (text.StartsWith(StringDecoder2.GetString(1579507445)) && text.EndsWith(StringDecoder2.GetString(1579507357)) || (text.StartsWith(StringDecoder2.GetString(1579507371)) && text.EndsWith(StringDecoder2.GetString(1579507383)) || text.StartsWith(StringDecoder2.GetString(1579505985)) && text.EndsWith(StringDecoder2.GetString(1579506031)))))))))));
    }
    /// <summary>
    /// The half-open range U+0590 to U+05FF is exactly the Unicode Hebrew block; any character
    /// outside it gives false.
    /// </summary>
    public static bool IsRightToLeftChar(char ch)
    {
        return ch >= '\u0590' && ch < '\u0600';
    }
    /// <summary>
    /// A backslash followed by a non-digit counts; "\\n" gives true, "\\1" gives false, and a lone
    /// backslash gives false because length 2 is required.
    /// </summary>
    public static bool IsEscapeSequence(string text)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        return text.Length > 1 && (text[0] == '\\' && !char.IsDigit(text[1]));
    }
    public static void MoveRight(IList<ParseResult> items, float offset)
    {
        foreach (ParseResult curLine in items)
        {
            LayoutUtils.MoveRight(curLine, offset);
        }
    }
    /// <summary>
    /// A leaf moves by reading its current left edge and writing it back plus offset through
    /// SetLeft, which throws for containers. So containers recurse into their children and never
    /// call SetLeft themselves.
    /// </summary>
    public static void MoveRight(ParseResult item, float offset)
    {
        if (!(item is BaseOffset))
        {
            LayoutUtils.SetLeft(item, LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Left) + offset);
            return;
        }
        BaseOffset curLine = (BaseOffset)item;
        for (int i = 0; i < curLine.ChildCount(); i++)
        {
            LayoutUtils.MoveRight(curLine[i], offset);
        }
        // A LayoutBox's container rectangle is used by the Logical measurements, so it is shifted
        // too, keeping logical and physical left edges the same distance apart.
        if (item is LayoutBox box && box.GetContainer() != null)
        {
            box.GetContainer().X += offset;
        }
    }
    public static void MoveDown(IList<ParseResult> items, float offset)
    {
        foreach (ParseResult curLine in items)
        {
            LayoutUtils.MoveDown(curLine, offset);
        }
    }
    /// <summary>
    /// A leaf moves by reading its bottom edge, with descent included, and writing it back plus
    /// offset through SetBottom; containers recurse into their children. A positive offset raises
    /// the Y values of points and control points.
    /// </summary>
    public static void MoveDown(ParseResult item, float offset)
    {
        if (!(item is BaseOffset))
        {
            LayoutUtils.SetBottom(item, LayoutUtils.GetBoundary(item, LayoutUtils.BoundaryKind.Down) + offset);
            return;
        }
        BaseOffset container = (BaseOffset)item;
        for (int i = 0; i < container.ChildCount(); i++)
        {
            LayoutUtils.MoveDown(container[i], offset);
        }
    }
    /// <summary>
    /// Removes items whose runtime type equals type exactly, since subclasses do not match. A kept
    /// WeightedNodeList also loses matching direct children, one level deep. When it ends up with
    /// no children it is removed as well, so [W(a, b), x] with a, b and x all matching becomes
    /// empty.
    /// </summary>
    public static void RemoveItemsOfType(IList<ParseResult> items, Type type)
    {
        int index = 0;
        while (index < items.Count)
        {
            ParseResult curLine = items[index];
            if (curLine.GetType() == type)
            {
                items.RemoveAt(index);
            }
            else
            {
                index++;
                WeightedNodeList curLine2 = curLine as WeightedNodeList;
                if (curLine2 != null)
                {
                    int childIndex = 0;
                    while (childIndex < curLine2.ChildCount())
                    {
                        if (curLine2[childIndex].GetType() == type)
                        {
                            curLine2.RemoveChildAt(childIndex);
                        }
                        else
                        {
                            childIndex++;
                        }
                    }
                    // index was already advanced past this list, so the list sits at index - 1;
                    // stepping back keeps the next item from being skipped.
                    if (curLine2.ChildCount() == 0)
                    {
                        items.RemoveAt(index - 1);
                        index--;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Compares by reference with ==, not Equals, and removes every occurrence; the index only
    /// advances when nothing was removed, because RemoveAt shifts the next item into place.
    /// </summary>
    public static void RemoveReference(IList<ParseResult> items, object target)
    {
        int index = 0;
        while (index < items.Count)
        {
            if (items[index] == target)
            {
                items.RemoveAt(index);
            }
            else
            {
                index++;
            }
        }
    }
    /// <summary>
    /// Moves a leaf so its bottom edge, measured with descent included, lands on bottom. Points and
    /// control points shift by the difference from their current bottom. Example with a non-Left
    /// direction: a polyline with Y values 10 and 30 has bottom 30, and bottom 50 shifts both by 20
    /// to 30 and 50. The checks are independent ifs, not an else chain.
    /// </summary>
    public static void SetBottom(ParseResult item, float bottom)
    {
        if (item is BoxLayout)
        {
            BoxLayout curLine1 = (BoxLayout)item;
            float height = curLine1.GetFrame().avsh();
            // A BoxLayout is placed through its offset, which lies the frame's avsh() away from
            // the bottom, added under Left and subtracted otherwise.
            curLine1.SetOffset(new FloatPoint2(curLine1.GetOffset().X, (LayoutUtils.layoutDirection == TextAlignment2.Left) ? (bottom + height) : (bottom - height)));
        }
        if (item is PolylineShape polyline)
        {
            double shift = (double)(bottom - LayoutUtils.GetBottom(polyline, true));
            IList<FloatPoint2> list = polyline.GetPoints();
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = new FloatPoint2(list[i].X, list[i].Y + (float)shift);
            }
        }
        if (item is VisitableNode4 node)
        {
            // The shift uses the sampled curve bottom, not the lowest control point, so the drawn
            // curve lands on bottom.
            float shift2 = bottom - LayoutUtils.GetBottom(node, true);
            FourSlotState curLine2 = node.GetParent();
            curLine2.SetFirst(new FloatPoint2(curLine2.GetFirst().X, curLine2.GetFirst().Y + shift2));
            curLine2.SetSecond(new FloatPoint2(curLine2.GetSecond().X, curLine2.GetSecond().Y + shift2));
            curLine2.SetThird(new FloatPoint2(curLine2.GetThird().X, curLine2.GetThird().Y + shift2));
            curLine2.SetFourth(new FloatPoint2(curLine2.GetFourth().X, curLine2.GetFourth().Y + shift2));
            // The shifted state is written back with SetParent after all four points change.
            node.SetParent(curLine2);
        }
        if (item is LayoutBlock block)
        {
            block.SetSource(new FloatPoint2(block.GetSource().X, block.GetSource().Y + (bottom - LayoutUtils.GetBottom(item, true))));
        }
        // Containers have no single position to set; callers such as MoveDown must recurse into
        // the children.
        if (item is BaseOffset)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579453157));
        }
    }

    /// <summary>
    /// Gives a flat list of direct children for a BaseOffset and a one-item list for anything else,
    /// so callers can treat both alike; nested containers are not flattened.
    /// </summary>
    public static List<ParseResult> GetChildrenOrSelf(ParseResult item)
    {
        if (!(item is BaseOffset))
        {
            return LayoutUtils.WrapInList(item);
        }
        List<ParseResult> list = new List<ParseResult>();
        BaseOffset curLine = (BaseOffset)item;
        for (int i = 0; i < curLine.ChildCount(); i++)
        {
            list.Add(curLine[i]);
        }
        return list;
    }
    public static List<ParseResult> WrapInList(ParseResult item)
    {
        List<ParseResult> list = new List<ParseResult>();
        list.Add(item);
        return list;
    }
    public static float GetUnitWidth(FontSpec font)
    {
        // Measures a fixed sample text with the font via avsm and takes a third of its width as a
        // unit.
        return font.avsm(StringDecoder2.GetString(1580565970)).Width / 3f;
    }
    /// <summary>
    /// Removes only the leading run of trimChar; text made entirely of trimChar becomes "".
    /// </summary>
    public static string TrimStartChars(string text, char trimChar)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        int i;
        for (i = 0; i < text.Length; i++)
        {
            if (text[i] != trimChar)
            {
                break;
            }
        }
        return text.Substring(i);
    }
    public static string TrimStartSpaces(string text)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        return LayoutUtils.TrimStartChars(text, ' ');
    }
    /// <summary>
    /// Walks back from the end and cuts after the last character that is either above space or
    /// equal to keepChar. The loop stops at index 1, so the first character is always kept: "ab \t"
    /// gives "ab" and " " stays " ". An empty string gives "", because Substring(0, 0) is taken.
    /// </summary>
    public static string TrimEndChars(string text, char keepChar)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        int i;
        for (i = text.Length - 1; i > 0; i--)
        {
            char ch = text[i];
            if (ch > ' ' || ch == keepChar)
            {
                break;
            }
        }
        return text.Substring(0, i + 1);
    }
    /// <summary>
    /// Strips trimChar from the start first and then from the end; the end pass, like TrimEndChars,
    /// always keeps the first remaining character.
    /// </summary>
    public static string TrimBothChars(string text, char trimChar)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580436853));
        return LayoutUtils.TrimTrailingChars(LayoutUtils.TrimStartChars(text, trimChar), trimChar);
    }
    /// <summary>
    /// Skips leading characters up to and including space unless they equal keepChar, so "\t\tx"
    /// with keepChar '\t' is returned unchanged.
    /// </summary>
    public static string TrimLeadingControl(string text, char keepChar)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
        int i;
        int length = text.Length;
        for (i = 0; i < length; i++)
        {
            char ch = text[i];
            if (ch > ' ' || ch == keepChar)
            {
                break;
            }
        }
        return text.Substring(i);
    }
    /// <summary>
    /// Records whether text ends in any character from U+0000 to space, trims it, and then appends
    /// a fixed marker when it did. The trailing whitespace or control character is thus replaced by
    /// that marker instead of vanishing. Empty text is returned at once.
    /// </summary>
    public static string TrimAndMarkControl(string text)
    {
        ValidationHelpers.ThrowIfNull(text, StringDecoder2.GetString(1580669769));
        if (text.Length == 0)
        {
            return text;
        }
        bool endsWithControl = false;
        char ch = '\0';
        // Tries each code from 0 through 32; after 32 the increment makes ch 33 and the loop ends,
        // so this amounts to asking whether the last character is at most a space.
        while (ch <= ' ')
        {
            if (LayoutUtils.EndsWithChar(text, ch))
            {
                endsWithControl = true;
                break;
            }
            ch += '\u0001';
        }
        // string.Trim removes Unicode whitespace only, so a trailing control character that is not
        // whitespace stays before the marker.
        text = text.Trim();
        if (endsWithControl)
        {
            text += StringDecoder2.GetString(1580706615);
        }
        return text;
    }
    /// <summary>
    /// Scans once and tracks nesting depth. With findOpening it keeps the latest opener seen, and
    /// any position where depth is back to 0 clears the result. "(x)(" gives 3, and "a(b(c)" gives
    /// 3. Otherwise it keeps the latest closer and stops at the first one that takes depth to -1:
    /// "a)b" gives 1, and "(a))" gives 3.
    /// </summary>
    public static int FindMatchingDelimiter(string text, LayoutUtils.DelimiterPair pair, bool findOpening)
    {
        // A pair whose two characters are equal has no nesting to track, so the first occurrence
        // is returned whatever findOpening says.
        if (pair.GetOpenChar() == pair.GetCloseChar())
        {
            return text.IndexOf(pair.GetOpenChar());
        }
        int result = -1;
        int depth = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == pair.GetOpenChar())
            {
                depth++;
                if (findOpening)
                {
                    result = i;
                }
            }
            else if (ch == pair.GetCloseChar())
            {
                depth--;
                if (!findOpening)
                {
                    result = i;
                    if (depth == -1)
                    {
                        break;
                    }
                }
            }
            // Checked after every character, not only delimiters, so balanced text between
            // delimiters keeps the result at -1.
            if (depth == 0)
            {
                result = -1;
            }
        }
        return result;
    }
    /// <summary>
    /// Moves a leaf horizontally so its left edge lands on left. Containers are rejected before
    /// anything changes. A BoxLayout and a LayoutBlock take left as their new X directly. Points
    /// and control points move by the difference from their current left edge, so shape and width
    /// stay the same.
    /// </summary>
    internal static void SetLeft(ParseResult item, float left)
    {
        if (item is BaseOffset)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579453157));
        }
        if (item is BoxLayout)
        {
            BoxLayout curLine1 = (BoxLayout)item;
            curLine1.SetOffset(new FloatPoint2(left, curLine1.GetOffset().Y));
        }
        if (item is PolylineShape polyline)
        {
            float shift = left - LayoutUtils.GetLeft(polyline, false);
            IList<FloatPoint2> list = polyline.GetPoints();
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = new FloatPoint2(list[i].X + shift, list[i].Y);
            }
        }
        if (item is VisitableNode4 node)
        {
            // As in SetBottom, the shift is measured against the sampled curve, not the control
            // polygon.
            float shift2 = left - LayoutUtils.GetLeft(node, false);
            FourSlotState curLine2 = node.GetParent();
            curLine2.SetFirst(new FloatPoint2(curLine2.GetFirst().X + shift2, curLine2.GetFirst().Y));
            curLine2.SetSecond(new FloatPoint2(curLine2.GetSecond().X + shift2, curLine2.GetSecond().Y));
            curLine2.SetThird(new FloatPoint2(curLine2.GetThird().X + shift2, curLine2.GetThird().Y));
            curLine2.SetFourth(new FloatPoint2(curLine2.GetFourth().X + shift2, curLine2.GetFourth().Y));
            node.SetParent(curLine2);
        }
        if (item is LayoutBlock block)
        {
            block.SetSource(new FloatPoint2(left, block.GetSource().Y));
        }
    }
    /// <summary>
    /// Rejects a null or empty list and then dispatches on kind; includeDescent only matters for
    /// Down and DownLogical, while the WithOutDescent kinds pass false themselves.
    /// </summary>
    private static float GetBoundary(IList<ParseResult> items, LayoutUtils.BoundaryKind kind, bool includeDescent)
    {
        ValidationHelpers.ThrowIfNull(items, StringDecoder2.GetString(1580718622));
        if (items.Count == 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579453085));
        }
        switch (kind)
        {
            case LayoutUtils.BoundaryKind.Up:
                return LayoutUtils.GetTop(items, false);
            case LayoutUtils.BoundaryKind.Down:
                return LayoutUtils.GetBottom(items, includeDescent);
            case LayoutUtils.BoundaryKind.Left:
                return LayoutUtils.GetLeft(items);
            case LayoutUtils.BoundaryKind.Right:
                return LayoutUtils.GetRight(items);
            case LayoutUtils.BoundaryKind.UpWithAscent:
                return LayoutUtils.GetTop(items, true);
            case LayoutUtils.BoundaryKind.DownWithOutDescent:
                return LayoutUtils.GetBottom(items, false);
            case LayoutUtils.BoundaryKind.UpLogical:
                return LayoutUtils.GetLogicalTop(items);
            case LayoutUtils.BoundaryKind.DownLogical:
                return LayoutUtils.GetLogicalBottom(items, includeDescent);
            case LayoutUtils.BoundaryKind.LeftLogical:
                return LayoutUtils.GetLogicalLeft(items);
            case LayoutUtils.BoundaryKind.RightLogical:
                return LayoutUtils.GetLogicalRight(items);
            case LayoutUtils.BoundaryKind.DownWithOutDescentLogical:
                return LayoutUtils.GetLogicalBottom(items, false);
        }
        throw new ArgumentException(StringDecoder2.GetString(1579453107) + kind);
    }

    /// <summary>
    /// Single-item dispatch; UpWithAscent has no case here, so that kind reaches the exception with
    /// its name appended.
    /// </summary>
    private static float GetBoundary(ParseResult item, LayoutUtils.BoundaryKind kind, bool includeDescent)
    {
        ValidationHelpers.ThrowIfNull(item, StringDecoder2.GetString(1580711787));
        switch (kind)
        {
            case LayoutUtils.BoundaryKind.Up:
                return LayoutUtils.GetTop(item, false);
            case LayoutUtils.BoundaryKind.Down:
                return LayoutUtils.GetBottom(item, includeDescent);
            case LayoutUtils.BoundaryKind.Left:
                return LayoutUtils.GetLeft(item, false);
            case LayoutUtils.BoundaryKind.Right:
                return LayoutUtils.GetRight(item, false);
            case LayoutUtils.BoundaryKind.DownWithOutDescent:
                return LayoutUtils.GetBottom(item, false);
            case LayoutUtils.BoundaryKind.UpLogical:
                return LayoutUtils.GetLogicalTop(item);
            case LayoutUtils.BoundaryKind.DownLogical:
                return LayoutUtils.GetLogicalBottom(item, includeDescent);
            case LayoutUtils.BoundaryKind.LeftLogical:
                return LayoutUtils.GetLogicalLeft(item);
            case LayoutUtils.BoundaryKind.RightLogical:
                return LayoutUtils.GetLogicalRight(item);
            case LayoutUtils.BoundaryKind.DownWithOutDescentLogical:
                return LayoutUtils.GetLogicalBottom(item, false);
        }
        throw new ArgumentException(StringDecoder2.GetString(1579455846) + kind);
    }
    /// <summary>
    /// Folds with Min under Left and Max otherwise. items[0] seeds the fold and is compared again
    /// in the loop, which changes nothing.
    /// </summary>
    private static float GetLogicalBottom(IList<ParseResult> items, bool includeDescent)
    {
        float bottom = LayoutUtils.GetLogicalBottom(items[0], includeDescent);
        foreach (ParseResult item in items)
        {
            float itemBottom = LayoutUtils.GetLogicalBottom(item, includeDescent);
            bottom = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Min(bottom, itemBottom) : Math.Max(bottom, itemBottom));
        }
        return bottom;
    }
    /// <summary>
    /// A LayoutBox with non-negative height reports its container Y, clamped to at least 0; other
    /// items fall back to the physical bottom.
    /// </summary>
    private static float GetLogicalBottom(ParseResult item, bool includeDescent)
    {
        LayoutBox box = item as LayoutBox;
        if (box != null && box.GetSize().Height >= 0f)
        {
            return Math.Max(0f, box.GetContainer().Y);
        }
        return LayoutUtils.GetBottom(item, includeDescent);
    }
    /// <summary>
    /// Reports the bottom-most Y of an item. BoxLayout gives its offset Y without descent and
    /// ComputeRight() with it. Polylines give their extreme point, and a LayoutBlock its source Y
    /// moved by its extent's disp(). Containers fold their children. Any other type gives NaN.
    /// </summary>
    private static float GetBottom(ParseResult item, bool includeDescent)
    {
        if (item is BoxLayout)
        {
            if (!includeDescent)
            {
                return (item as BoxLayout).GetOffset().Y;
            }
            return (item as BoxLayout).ComputeRight();
        }
        else
        {
            if (item is PolylineShape polyline)
            {
                IList<FloatPoint2> list = polyline.GetPoints();
                double bottom = (double)list[0].Y;
                using (IEnumerator<FloatPoint2> enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FloatPoint2 curLine1 = enumerator.Current;
                        bottom = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Min(bottom, (double)curLine1.Y) : Math.Max(bottom, (double)curLine1.Y));
                    }
                }
                return (float)bottom;
            }
            if (item is VisitableNode4 node)
            {
                FourSlotState curLine2 = node.GetParent();
                double t = 0.0;
                double extreme = (double)curLine2.GetFirst().Y;
                // Samples the cubic Bezier y(t) in Bernstein form, (1-t)^3*P0 + 3t(1-t)^2*P1 +
                // 3t^2(1-t)*P2 + t^3*P3, at t steps of 0.001. The seed is P0, which is the curve
                // value at t = 0. Control points need not lie on the curve, so only sampling finds
                // the drawn extreme.
                while (t <= 1.0)
                {
                    double sample = Math.Pow(1.0 - t, 3.0) * (double)curLine2.GetFirst().Y + 3.0 * t * Math.Pow(1.0 - t, 2.0) * (double)curLine2.GetSecond().Y + 3.0 * Math.Pow(t, 2.0) * (1.0 - t) * (double)curLine2.GetThird().Y + Math.Pow(t, 3.0) * (double)curLine2.GetFourth().Y;
                    extreme = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Min(extreme, sample) : Math.Max(extreme, sample));
                    t += 0.001;
                }
                return (float)extreme;
            }
            if (item is LayoutBlock block)
            {
                // The block reaches below its source point by disp(): downward means subtracting
                // under Left and adding otherwise.
                return block.GetSource().Y + ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? (-block.GetExtent().disp()) : block.GetExtent().disp());
            }
            if (!(item is BaseOffset))
            {
                return float.NaN;
            }
            // NaN marks no value yet, so the first child seeds the fold; a container without
            // children returns NaN.
            float result = float.NaN;
            BaseOffset container = (BaseOffset)item;
            for (int i = 0; i < container.ChildCount(); i++)
            {
                float childBottom = LayoutUtils.GetBottom(container[i], includeDescent);
                if (float.IsNaN(result))
                {
                    result = childBottom;
                }
                else
                {
                    result = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Min(result, childBottom) : Math.Max(result, childBottom));
                }
            }
            return result;
        }
    }
    /// <summary>
    /// Physical counterpart of the logical list bottom, with the same direction-dependent fold
    /// seeded by items[0].
    /// </summary>
    private static float GetBottom(IList<ParseResult> items, bool includeDescent)
    {
        float bottom = LayoutUtils.GetBottom(items[0], includeDescent);
        foreach (ParseResult item in items)
        {
            float itemBottom = LayoutUtils.GetBottom(item, includeDescent);
            bottom = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Min(bottom, itemBottom) : Math.Max(bottom, itemBottom));
        }
        return bottom;
    }
    /// <summary>
    /// A LayoutBox with non-negative width reports its container X. Otherwise the physical left
    /// edge is used, and TextLayoutEngine.LineGroup items ignore ListHandler children.
    /// </summary>
    private static float GetLogicalLeft(ParseResult item)
    {
        LayoutBox box = item as LayoutBox;
        if (box != null && box.GetSize().Width >= 0f)
        {
            return box.GetContainer().X;
        }
        return LayoutUtils.GetLeft(item, item is TextLayoutEngine.LineGroup);
    }
    private static float GetLogicalLeft(IList<ParseResult> items)
    {
        float left = LayoutUtils.GetLogicalLeft(items[0]);
        foreach (ParseResult item in items)
        {
            left = Math.Min(left, LayoutUtils.GetLogicalLeft(item));
        }
        return left;
    }
    /// <summary>
    /// Reports the smallest X of an item. Horizontal folds do not depend on layoutDirection.
    /// Containers take the smallest child value, and a LayoutBox with a Matrix() adds its ffta() to
    /// that result.
    /// </summary>
    private static float GetLeft(ParseResult item, bool ignoreLists)
    {
        if (item is BoxLayout)
        {
            return (item as BoxLayout).GetOffset().X;
        }
        if (item is PolylineShape polyline)
        {
            IList<FloatPoint2> list = polyline.GetPoints();
            float left = list[0].X;
            using (IEnumerator<FloatPoint2> enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FloatPoint2 curLine1 = enumerator.Current;
                    left = Math.Min(left, curLine1.X);
                }
            }
            return left;
        }
        if (item is VisitableNode4 node)
        {
            FourSlotState curLine2 = node.GetParent();
            double t = 0.0;
            double extreme = (double)curLine2.GetFirst().X;
            while (t <= 1.0)
            {
                double sample = Math.Pow(1.0 - t, 3.0) * (double)curLine2.GetFirst().X + 3.0 * t * Math.Pow(1.0 - t, 2.0) * (double)curLine2.GetSecond().X + 3.0 * Math.Pow(t, 2.0) * (1.0 - t) * (double)curLine2.GetThird().X + Math.Pow(t, 3.0) * (double)curLine2.GetFourth().X;
                extreme = Math.Min(extreme, sample);
                t += 0.001;
            }
            return (float)extreme;
        }
        if (item is LayoutBlock)
        {
            return (item as LayoutBlock).GetSource().X;
        }
        // With ignoreLists, the ListHandler gives float.MaxValue so it never wins a minimum fold;
        // the flag is passed down, so nested ListHandlers are skipped too.
        if (item is ListHandler && ignoreLists)
        {
            return float.MaxValue;
        }
        if (!(item is BaseOffset))
        {
            return float.NaN;
        }
        float result = float.NaN;
        BaseOffset container = (BaseOffset)item;
        for (int i = 0; i < container.ChildCount(); i++)
        {
            float childLeft = LayoutUtils.GetLeft(container[i], ignoreLists);
            // A NaN child fails the < test and is skipped once a number is held, while a NaN
            // result is replaced by the next child. Children [NaN, 5] and [5, NaN] both give 5;
            // only all-NaN children give NaN.
            if (childLeft < result || float.IsNaN(result))
            {
                result = childLeft;
            }
        }
        if (item is LayoutBox)
        {
            LayoutBox box = (LayoutBox)item;
            if (box.Matrix() != null)
            {
                result += box.Matrix().ffta();
            }
        }
        return result;
    }
    /// <summary>
    /// Plain minimum over the list with ListHandlers included; items[0] seeds the fold.
    /// </summary>
    private static float GetLeft(IList<ParseResult> items)
    {
        float left = LayoutUtils.GetLeft(items[0], false);
        foreach (ParseResult item in items)
        {
            left = Math.Min(left, LayoutUtils.GetLeft(item, false));
        }
        return left;
    }
    /// <summary>
    /// Mirrors GetLogicalLeft: a LayoutBox with non-negative width reports container X plus width,
    /// and anything else falls back to the physical right edge.
    /// </summary>
    private static float GetLogicalRight(ParseResult item)
    {
        if (item is LayoutBox box)
        {
            SizeF curLine = box.GetSize();
            if (curLine.Width >= 0f)
            {
                return box.GetContainer().X + curLine.Width;
            }
        }
        return LayoutUtils.GetRight(item, item is TextLayoutEngine.LineGroup);
    }
    /// <summary>
    /// Maximum over the list; an empty list is rejected earlier in GetBoundary.
    /// </summary>
    private static float GetLogicalRight(IList<ParseResult> items)
    {
        float right = LayoutUtils.GetLogicalRight(items[0]);
        foreach (ParseResult item in items)
        {
            right = Math.Max(right, LayoutUtils.GetLogicalRight(item));
        }
        return right;
    }
    /// <summary>
    /// Largest X of an item. BoxLayout adds its active bounds' disq() to its pivot X, and
    /// LayoutBlock adds its extent's disq() to its source X. Curves are sampled as in GetBottom,
    /// and containers take the largest child value.
    /// </summary>
    private static float GetRight(ParseResult item, bool ignoreLists)
    {
        if (item is BoxLayout)
        {
            BoxLayout curLine1 = (BoxLayout)item;
            return curLine1.GetPivotX() + curLine1.GetActiveBounds().disq();
        }
        if (item is PolylineShape polyline)
        {
            IList<FloatPoint2> list = polyline.GetPoints();
            float right = list[0].X;
            using (IEnumerator<FloatPoint2> enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FloatPoint2 curLine2 = enumerator.Current;
                    right = Math.Max(right, curLine2.X);
                }
            }
            return right;
        }
        if (item is VisitableNode4 node)
        {
            FourSlotState curLine3 = node.GetParent();
            double t = 0.0;
            double extreme = (double)curLine3.GetFirst().X;
            while (t <= 1.0)
            {
                double sample = Math.Pow(1.0 - t, 3.0) * (double)curLine3.GetFirst().X + 3.0 * t * Math.Pow(1.0 - t, 2.0) * (double)curLine3.GetSecond().X + 3.0 * Math.Pow(t, 2.0) * (1.0 - t) * (double)curLine3.GetThird().X + Math.Pow(t, 3.0) * (double)curLine3.GetFourth().X;
                extreme = Math.Max(extreme, sample);
                t += 0.001;
            }
            return (float)extreme;
        }
        if (item is LayoutBlock block)
        {
            return block.GetSource().X + block.GetExtent().disq();
        }
        // float.MinValue keeps a skipped ListHandler from winning the maximum fold, matching the
        // MaxValue used for the left edge.
        if (item is ListHandler && ignoreLists)
        {
            return float.MinValue;
        }
        if (!(item is BaseOffset))
        {
            return float.NaN;
        }
        BaseOffset container = (BaseOffset)item;
        float result = float.NaN;
        for (int i = 0; i < container.ChildCount(); i++)
        {
            float childRight = LayoutUtils.GetRight(container[i], ignoreLists);
            if (childRight > result || float.IsNaN(result))
            {
                result = childRight;
            }
        }
        // The same Matrix() adjustment as the left edge is added, so a container's width is
        // unchanged by it.
        if (item is LayoutBox)
        {
            LayoutBox box = (LayoutBox)item;
            if (box.Matrix() != null)
            {
                result += box.Matrix().ffta();
            }
        }
        return result;
    }
    /// <summary>
    /// Plain maximum over the list with ListHandlers included.
    /// </summary>
    private static float GetRight(IList<ParseResult> items)
    {
        float right = LayoutUtils.GetRight(items[0], false);
        foreach (ParseResult item in items)
        {
            right = Math.Max(right, LayoutUtils.GetRight(item, false));
        }
        return right;
    }
    /// <summary>
    /// A FixedItem reports its offset Y. Other BoxLayouts move from the offset by the frame's
    /// avsf() minus avsh(), upward in the current direction. A LayoutBox container with
    /// non-negative height reports container Y plus or minus that height. Other containers fold
    /// their children's logical tops, and remaining items use the physical top without ascent.
    /// </summary>
    private static float GetLogicalTop(ParseResult item)
    {
        if (item is BoxLayout)
        {
            BoxLayout curLine1 = (BoxLayout)item;
            if (item is FixedItem)
            {
                return curLine1.GetOffset().Y;
            }
            return curLine1.GetOffset().Y + (float)((LayoutUtils.layoutDirection == TextAlignment2.Left) ? 1 : -1) * (curLine1.GetFrame().avsf() - curLine1.GetFrame().avsh());
        }
        else
        {
            if (item is BaseOffset)
            {
                LayoutBox box = item as LayoutBox;
                if (box != null && box.GetSize().Height >= 0f)
                {
                    return box.GetContainer().Y + (float)((LayoutUtils.layoutDirection == TextAlignment2.Left) ? 1 : -1) * box.GetSize().Height;
                }
                BaseOffset container = (BaseOffset)item;
                float result = float.NaN;
                for (int i = 0; i < container.ChildCount(); i++)
                {
                    float childTop = LayoutUtils.GetLogicalTop(container[i]);
                    if (float.IsNaN(result))
                    {
                        result = childTop;
                    }
                    else
                    {
                        // The top folds the opposite way to the bottom: Max under Left and Min
                        // otherwise.
                        result = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(result, childTop) : Math.Min(result, childTop));
                    }
                }
                return result;
            }
            return LayoutUtils.GetTop(item, false);
        }
    }
    /// <summary>
    /// Direction-dependent fold seeded by items[0]; the top takes Max under Left, where the bottom
    /// takes Min.
    /// </summary>
    private static float GetLogicalTop(IList<ParseResult> items)
    {
        float top = LayoutUtils.GetLogicalTop(items[0]);
        foreach (ParseResult item in items)
        {
            float itemTop = LayoutUtils.GetLogicalTop(item);
            top = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(top, itemTop) : Math.Min(top, itemTop));
        }
        return top;
    }
    /// <summary>
    /// Same fold over physical tops; withAscent is passed to each item unchanged.
    /// </summary>
    private static float GetTop(IList<ParseResult> items, bool withAscent)
    {
        float top = LayoutUtils.GetTop(items[0], withAscent);
        foreach (ParseResult item in items)
        {
            float itemTop = LayoutUtils.GetTop(item, withAscent);
            top = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(top, itemTop) : Math.Min(top, itemTop));
        }
        return top;
    }
    /// <summary>
    /// With withAscent, a BoxLayout reports ComputeLeft(). Without it, the offset Y is moved upward
    /// by the active bounds' disp(). A LayoutBlock reports its source Y as its top, with GetBottom
    /// placing its bottom disp() away. Curves, polylines and containers take the
    /// direction-dependent extreme.
    /// </summary>
    private static float GetTop(ParseResult item, bool withAscent)
    {
        if (item is BoxLayout)
        {
            BoxLayout curLine1 = item as BoxLayout;
            if (withAscent)
            {
                return curLine1.ComputeLeft();
            }
            return curLine1.GetOffset().Y + (float)((LayoutUtils.layoutDirection == TextAlignment2.Left) ? curLine1.GetActiveBounds().disp() : (-curLine1.GetActiveBounds().disp()));
        }
        else
        {
            if (item is PolylineShape polyline)
            {
                IList<FloatPoint2> list = polyline.GetPoints();
                float top = list[0].Y;
                using (IEnumerator<FloatPoint2> enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FloatPoint2 curLine2 = enumerator.Current;
                        top = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(top, curLine2.Y) : Math.Min(top, curLine2.Y));
                    }
                }
                return top;
            }
            if (item is VisitableNode4 node)
            {
                FourSlotState curLine3 = node.GetParent();
                double t = 0.0;
                double extreme = (double)curLine3.GetFirst().Y;
                while (t <= 1.0)
                {
                    double sample = Math.Pow(1.0 - t, 3.0) * (double)curLine3.GetFirst().Y + 3.0 * t * Math.Pow(1.0 - t, 2.0) * (double)curLine3.GetSecond().Y + 3.0 * Math.Pow(t, 2.0) * (1.0 - t) * (double)curLine3.GetThird().Y + Math.Pow(t, 3.0) * (double)curLine3.GetFourth().Y;
                    extreme = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(extreme, sample) : Math.Min(extreme, sample));
                    t += 0.001;
                }
                return (float)extreme;
            }
            if (item is LayoutBlock)
            {
                return (item as LayoutBlock).GetSource().Y;
            }
            if (!(item is BaseOffset))
            {
                return float.NaN;
            }
            BaseOffset container = (BaseOffset)item;
            float result = float.NaN;
            for (int i = 0; i < container.ChildCount(); i++)
            {
                float childTop = LayoutUtils.GetTop(container[i], withAscent);
                if (float.IsNaN(result))
                {
                    result = childTop;
                }
                else
                {
                    result = ((LayoutUtils.layoutDirection == TextAlignment2.Left) ? Math.Max(result, childTop) : Math.Min(result, childTop));
                }
            }
            return result;
        }
    }
    /// <summary>
    /// Null and empty text both give false, so callers need no checks of their own.
    /// </summary>
    private static bool EndsWithChar(string text, char ch)
    {
        int length = 0;
        if (text != null)
        {
            length = text.Length;
        }
        return length > 0 && text[length - 1] == ch;
    }
    /// <summary>
    /// Builds the key by integer hashing: 17 becomes 37*17 + hash(first) = 629 + hash(first), then
    /// 37 times that plus hash(second), with unchecked int wraparound. The order of the two texts
    /// changes the key. Two pairs whose combined hashes match share one entry.
    /// </summary>
    private static string MakeKey(string first, string second)
    {
        int hash = 17;
        hash = 37 * hash + first.GetHashCode();
        hash = 37 * hash + second.GetHashCode();
        return hash.ToString();
    }
    /// <summary>
    /// Standard 2D rotation by angle radians, counterclockwise when Y points up: (1, 0) turned by
    /// pi/2 gives about (0, 1).
    /// </summary>
    private static double[] Rotate(double x, double y, double angle)
    {
        return new double[]
        {
            x * Math.Cos(angle) - y * Math.Sin(angle),
            x * Math.Sin(angle) + y * Math.Cos(angle)
        };
    }
    /// <summary>
    /// Drops trailing trimChar but never index 0, so "xxx" with 'x' stays "x"; empty text gives "".
    /// </summary>
    private static string TrimTrailingChars(string text, char trimChar)
    {
        int i;
        for (i = text.Length - 1; i > 0; i--)
        {
            if (text[i] != trimChar)
            {
                break;
            }
        }
        return text.Substring(0, i + 1);
    }
    public static bool RandomBool()
    {
        // Next(100) yields 0..99, and exactly 50 of those are even, so true and false are equally
        // likely.
        return new global::System.Random().Next(100) % 2 == 0;
    }
    /// <summary>
    /// Splits value into a number and a unit, parses the number with float.Parse under the current
    /// culture, and converts by unit. Five fixed units are accepted: three go through
    /// ValidationHelpers conversions, one returns the number unchanged, and one multiplies it by
    /// 12. A missing unit, an unparsable number and any other unit each throw ArgumentException.
    /// </summary>
    public static float ParseMeasurement(string value)
    {
        float result = 0f;
        string unit;
        // value now holds only the number part, so the missing-unit message below shows that part.
        value = LayoutUtils.SplitNumberAndUnit(value, out unit);
        if (string.IsNullOrEmpty(unit))
        {
            throw new global::System.ArgumentException(StringDecoder2.GetString(1579455770) + value);
        }
        try
        {
            // Only FormatException is turned into ArgumentException here; other exceptions from
            // float.Parse pass through unchanged.
            result = float.Parse(value);
        }
        catch (global::System.FormatException)
        {
            throw new global::System.ArgumentException(StringDecoder2.GetString(1579450808));
        }
        if (unit.Equals(StringDecoder2.GetString(1580723035)))
        {
            return ValidationHelpers.ToFloatTruncated(result);
        }
        if (unit.Equals(StringDecoder2.GetString(1580723045)))
        {
            return ValidationHelpers.ToFloatRounded(result);
        }
        if (unit.Equals(StringDecoder2.GetString(1580723026)))
        {
            return ValidationHelpers.ToFloatTenfold(result);
        }
        if (unit.Equals(StringDecoder2.GetString(1580709982)))
        {
            return result;
        }
        if (unit.Equals(StringDecoder2.GetString(1580723068)))
        {
            return result * 12f;
        }
        throw new global::System.ArgumentException(StringDecoder2.GetString(1579455795) + unit);
    }
    /// <summary>
    /// Reads characters into the number until the first one that is not a digit, '.', space, '+' or
    /// '-'. From then on every character goes to the unit, digits included. Example: "12.5 ab"
    /// gives "12.5" with unit "ab", and "-3e2x" gives "-3" with unit "e2x". An empty number part
    /// returns a fixed default string.
    /// </summary>
    public static string SplitNumberAndUnit(string value, out string unit)
    {
        string number = string.Empty;
        string unitText = string.Empty;
        bool inUnit = false;
        for (int i = 0; i < value.Length; i++)
        {
            char ch;
            if (inUnit || (!char.IsDigit(value[i]) && value[i] != '.' && value[i] != ' ' && value[i] != '+' && value[i] != '-'))
            {
                ch = value[i];
                unitText += ch;
                inUnit = true;
            }
            else
            {
                ch = value[i];
                number += ch;
            }
        }
        unitText = unitText.Trim();
        number = number.Trim();
        unit = unitText;
        if (!(number == string.Empty))
        {
            return number;
        }
        return StringDecoder2.GetString(1580706923);
    }
    public static string TrimAfterMarker(string text)
    {
        // Only the first occurrence of the marker counts; text after it is dropped and the marker
        // itself is put back on.
        int index = text.IndexOf(StringDecoder2.GetString(1579506847));
        if (index == -1)
        {
            // TrimStart with an empty array removes leading whitespace, so both branches strip
            // leading whitespace only.
            return text.TrimStart(new char[0]);
        }
        return text.Substring(0, index).TrimStart(new char[0]) + StringDecoder2.GetString(1579506847);
    }
    /// <summary>
    /// Example: 180 gives pi and 90 gives pi/2; the int parameter is widened to double before
    /// dividing, so no integer division occurs.
    /// </summary>
    public static double DegreesToRadians(int degrees)
    {
        double pi = 3.1415926535897931;
        double value = (double)degrees;
        double radians = pi * value / 180.0;
        return radians;
    }

    /// <summary>
    /// The separator is appended after every item, the last included, and an empty list gives "";
    /// each item must be non-null, because ToString is called on it.
    /// </summary>
    public static string JoinWithSeparator(IList<object> items)
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (object obj in items)
        {
            stringBuilder.Append(obj.ToString()).Append(StringDecoder2.GetString(1580704150));
        }

        return stringBuilder.ToString();
    }
    /// <summary>
    /// Walks back from the end, moving items into the result and removing them from items, until it
    /// reaches an Offset2, which stays behind. Insert(0) keeps the original order: [a, B, c, d]
    /// with Offset2 B returns [c, d] and leaves [a, B]. Without an Offset2 every item moves and
    /// items ends up empty.
    /// </summary>
    public static IList<ParseResult> TakeItemsAfterBreak(IList<ParseResult> items)
    {
        IList<ParseResult> list = new List<ParseResult>();
        for (int i = items.Count - 1; i >= 0; i--)
        {
            ParseResult curLine = items[i];
            if (curLine is Offset2)
            {
                break;
            }
            list.Insert(0, curLine);
            items.RemoveAt(i);
        }
        return list;
    }
    /// <summary>
    /// Keeps non-empty strings in their original order; a null element throws on Length.
    /// </summary>
    public static string[] RemoveEmptyStrings(string[] values)
    {
        List<string> list = new List<string>();
        foreach (string s in values)
        {
            if (s.Length > 0)
            {
                list.Add(s);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// List counterpart with the same order and null rules, returning a new list and leaving values
    /// unchanged.
    /// </summary>
    public static List<string> RemoveEmptyStrings(List<string> values)
    {
        List<string> list = new List<string>();
        foreach (string curString in values)
        {
            if (curString.Length > 0)
            {
                list.Add(curString);
            }
        }
        return list;
    }

    /// <summary>
    /// Reads an XML resource from this assembly. For each root child with the expected element
    /// name, it takes the first child node's text of the child elements named for value, context
    /// and key. Child elements without content are ignored. A later entry with the same key
    /// overwrites an earlier one.
    /// </summary>
    private static void LoadTranslations()
    {
        XmlDocument xmlDocument = new XmlDocument();
        using (System.IO.Stream xmlStream = Environment2.OpenResource(ValidationHelpers.FirstLabel, StringDecoder2.GetString(1580697188), typeof(LayoutUtils).Assembly))
        {
            xmlDocument.Load(xmlStream);
        }
        if (xmlDocument.DocumentElement != null)
        {
            foreach (XmlNode curXmlNode in xmlDocument.DocumentElement.ChildNodes)
            {
                // The double negation means the element name must equal the fixed entry name;
                // other root children are skipped.
                if (!(curXmlNode.Name != StringDecoder2.GetString(1580697201)))
                {
                    string value = null;
                    string value2 = null;
                    string value3 = null;
                    foreach (XmlNode curXmlNode2 in curXmlNode.ChildNodes)
                    {
                        if (curXmlNode2.ChildNodes.Count > 0)
                        {
                            string innerText = curXmlNode2.ChildNodes[0].InnerText;
                            string name = curXmlNode2.Name;
                            if (name == StringDecoder2.GetString(1580696750))
                            {
                                value = innerText;
                            }
                            else if (name == StringDecoder2.GetString(1580697098))
                            {
                                value2 = innerText;
                            }
                            else if (name == StringDecoder2.GetString(1580697115))
                            {
                                value3 = innerText;
                            }
                        }
                    }
                    // Stored under MakeKey(key text, context text), which matches
                    // LookupTranslation(name, context) when name equals the key text. An entry
                    // lacking either of those two elements leaves its variable null, and MakeKey
                    // then throws on GetHashCode.
                    LayoutUtils.translations[LayoutUtils.MakeKey(value3, value2)] = value;
                }
            }
        }
    }
    /// <summary>
    /// Creates a fixed text item in black, centred, at (x, y), using the font's name, style and
    /// size, through the provider held by SharedState.
    /// </summary>
    public static BoxLayout CreateStyledItem(float x, float y, FontDescriptor font)
    {
        ElementFactory uri = SharedState.GetInstance().GetProvider();
        return uri.CreateFormattedText(StringDecoder2.GetString(1579455973), RgbaColor.Black, x, y, font.GetFontName(), font.GetFontStyle(), font.GetFontSize(), TextAlignment2.Center);
    }
}
