/*
 * Computes rectangles for a content area of the given size placed at the origin: one grown by a
 * margin string, one grown by a padding string, and their bounding union. Each string is a
 * shorthand of one to four lengths. The inside keyword picks which rectangle GetSelected returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;

internal sealed class PaddingBox
{
    private RectangleF content;
    private RectangleF padded;
    private RectangleF outer;
    private RectangleF selected;
    public PaddingBox(SizeF size, string margin, string padding, string inside) {
        Initialize(size, margin, padding, inside);
    }
    
    /// <summary>
    /// Dictionary indexing throws KeyNotFoundException if any of the three keys is absent.
    /// </summary>
    public PaddingBox(SizeF size, Dictionary<EndpointAddress, string> cssAttrs) {
        string margin = cssAttrs[MarginKey];
        string padding = cssAttrs[StyleKey];
        string inside = cssAttrs[InsideKey];
        Initialize(size, margin, padding, inside);
    }
    public static EndpointAddress MarginKey = new EndpointAddress(StringDecoder2.GetString(1579568477), null, StringDecoder2.GetString(1581036757));
    public static EndpointAddress StyleKey = new EndpointAddress(StringDecoder2.GetString(1579568477), null, StringDecoder2.GetString(1579536316));
    public static EndpointAddress InsideKey = new EndpointAddress(StringDecoder2.GetString(1579568477), null, StringDecoder2.GetString(1579535950));
    private static string LengthPattern = StringDecoder2.GetString(1579535967);
    private static string SeparatorPattern = StringDecoder2.GetString(1580694027);
    private void Initialize(SizeF size, string margin, string padding, string inside) {
        content = new RectangleF(new Point(0, 0), size);
        padded = ApplyMargin(content, margin);
        // Margin and padding each expand content directly, not one inside the other, so outer
        // takes whichever of them reaches furthest on each side.
        RectangleF rectPD = ApplyPadding(content, padding);
        outer = RectangleF.Union(RectangleF.Union(content, padded), rectPD);
        // "padding-box" selects the padding rectangle, "border" the margin rectangle, and
        // "content", null or empty the content rectangle. Anything else throws.
        if ("padding-box".Equals(inside)) { selected = rectPD; }
        else if ("border".Equals(inside)) { selected = padded; }
        else if ("content".Equals(inside) || string.IsNullOrEmpty(inside)) { selected = content; }
        else { throw new ArgumentException(string.Format("Bad inside property: \"{0}\"", inside)); }
    }
    
    public RectangleF GetContent() { return content; }
    public RectangleF GetPadded() { return padded; }
    public RectangleF GetOuter() { return outer; }
    public RectangleF GetSelected() { return selected; }
    private static RectangleF ApplyMargin(RectangleF rect, string margin) { return Expand(rect, margin); }
    private static RectangleF ApplyPadding(RectangleF rect, string pad) { return Expand(rect, pad); }
    private static RectangleF Expand(RectangleF rect, string margin) {
        // An empty spec leaves the rectangle unchanged. So does a rectangle whose width or height
        // is zero or negative.
        if (string.IsNullOrEmpty(margin) || rect.IsEmpty) {
            return rect;
        }
        string[] array = Regex.Split(margin, SeparatorPattern);
        int[] array2 = new int[4];
        // Values follow top, right, bottom, left order with CSS-style fill-in: two values repeat
        // as top/bottom and right/left, and three reuse the right value for left. Regex.Split
        // always yields at least one piece, and more than four pieces throws.
        switch (array.Length) {
            case 1:
                array2[0] = ParseLength(array[0]);
                array2[1] = array2[0];
                array2[2] = array2[0];
                array2[3] = array2[0];
                break;
            case 2:
                array2[0] = ParseLength(array[0]);
                array2[1] = ParseLength(array[1]);
                array2[2] = array2[0];
                array2[3] = array2[1];
                break;
            case 3:
                array2[0] = ParseLength(array[0]);
                array2[1] = ParseLength(array[1]);
                array2[2] = ParseLength(array[2]);
                array2[3] = array2[1];
                break;
            case 4:
                array2[0] = ParseLength(array[0]);
                array2[1] = ParseLength(array[1]);
                array2[2] = ParseLength(array[2]);
                array2[3] = ParseLength(array[3]);
                break;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1579536024));
        }
        // For example, a 100 by 50 rectangle at the origin with two values parsing to 10 and 20
        // becomes X -20, Y -10, width 140, height 70.
        return new RectangleF(rect.X - array2[3], rect.Y - array2[0], rect.Width + array2[3] + array2[1], rect.Height + array2[0] + array2[2]);
    }
    private static int ParseLength(string aValue) {
        Match match = Regex.Match(aValue, LengthPattern, RegexOptions.IgnoreCase);
        string format = StringDecoder2.GetString(1579536035);
        if (match.Success) {
            // Group 1 is parsed as a number with CurrencyCulture's culture and group 2 is passed
            // as the unit to Defaults.CreateLength, with the result reduced to an int by GetSlot.
            // A non-matching string throws ArgumentException.
            return ((ITimingValues)Defaults.CreateLength(double.Parse(match.Groups[1].Value, NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()), match.Groups[2].Value).ToValue()).GetSlot();
        }
        throw new ArgumentException(string.Format(format, aValue));
    }
}
