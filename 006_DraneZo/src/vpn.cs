/*
 * Defines a fixed table of text scales, each pairing a size label with a point value, and a base
 * for color values that parses color strings. TextScale.FromPoints maps a point size to a point
 * value from that table by threshold comparisons. ColorValue3.Parse tries hex notation, then
 * comma-separated rgba, then a space-separated rgb form that builds an ICC-based color from a
 * package in the document context, and throws ArgumentException if none applies. Subclasses supply
 * CSS and System.Drawing conversions and cloning, and EnsureNotFrozen throws once Freeze has run.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

internal sealed class TextScale
{
    readonly string name;
    readonly int scale;

    TextScale(string name, int scale)
    {
        this.name = name;
        this.scale = scale;
    }

    /// <summary>
    /// Labels are kept as given; Medium and MediumLarge share a label and differ only in points.
    /// </summary>
    public static TextScale Huge = new TextScale("297 x 420", 25);
    public static TextScale VeryLarge = new TextScale("139.7 x 215.9", 20);
    public static TextScale Large = new TextScale("184.2 x 266.7", 17);
    public static TextScale MediumLarge = new TextScale("279.4 x 431.8", 14);
    public static TextScale Medium = new TextScale("279.4 x 431.8", 12);
    public static TextScale Small = new TextScale("148 x 210", 10);
    public static TextScale SmallPrint = new TextScale("105 x 148", 9);
    public static TextScale Tiny = new TextScale("128 x 182", 5);

    /// <summary>
    /// GetAll returns this array itself, ordered from highest to lowest points.
    /// </summary>
    private static readonly TextScale[] VALUES =
    {
        Huge, VeryLarge, Large, MediumLarge, Medium, Small, SmallPrint, Tiny,
    };

    public static IEnumerable<TextScale> GetAll()
    {
        return VALUES;
    }

    public static float FromPoints(float size)
    {
        // Example: 11 fails the tests against 9 and 10, passes the test against 12 and returns
        // SmallPrint's 9; any size above 20, including above 25, returns Large's 17.
        if (size <= 0) throw new ArgumentException("size must be positive");
        if (size <= SmallPrint.GetPoints()) return Tiny.GetPoints();
        if (size <= Small.GetPoints()) return Tiny.GetPoints();
        if (size <= Medium.GetPoints()) return SmallPrint.GetPoints();
        if (size <= MediumLarge.GetPoints()) return Small.GetPoints();
        if (size <= Large.GetPoints()) return Medium.GetPoints();
        if (size <= VeryLarge.GetPoints()) return MediumLarge.GetPoints();
        if (size <= Huge.GetPoints()) return Large.GetPoints();
        return Large.GetPoints();
    }

    public string GetLabel()
    {
        TextScale self = this;
        return self.name;
    }

    public int GetPoints()
    {
        TextScale self = this;
        return self.scale;
    }
}

/// <summary>
/// Abstract class for a color definition used for styling.
/// </summary>
internal abstract class ColorValue3
{
   
    private bool isFrozen;
    internal float[] data;

    private static readonly Regex regex = new Regex("#([\\da-f]{2})([\\da-f]{2})([\\da-f]{2})([\\da-f]{2})?", RegexOptions.IgnoreCase);
    /// <summary>
    /// The same named group is inserted for each channel, so every component, including an optional
    /// fourth, is collected in order as a capture of source.
    /// </summary>
    private static readonly Regex rgbaV4Regex = new Regex(string.Format("rgba?\\([ \\t]*{0},[ \\t]*{0},[ \\t]*{0}(,[ \\t]*{0})?[ \\t]*\\)", "(?<source>[^,]+)"), RegexOptions.IgnoreCase);
    private static readonly Regex rgbaV5Regex = new Regex("(rgb)a?\\([ \\t]*(\\/|[\\d.]+%?)[ \\t]+((?!\\/)[\\d.]+%?)[ \\t]+((?!\\/)[\\d.]+%?)([ \\t]+\\/[ \\t]+([\\d.]+%?))?[ \\t]*\\)", RegexOptions.IgnoreCase);

    /// <summary>
    /// Creates a color from the given string.
    /// </summary>
    /// <param name="context">The document context to use.</param>
    /// <param name="value">The specified color string.</param>
    /// <returns>The created color.</returns>
    internal static ColorValue3 Parse(DocumentContext4 context, string value)
    {
        ColorValue3 result;
        if (ParseMessyRGB(value, out result))
            return result;
        if (ParseRGBA(value, out result))
            return result;

        // Third attempt, reached only when neither parser above produced a result.
        var match = rgbaV5Regex.Match(value);
        if (match.Success)
        {
            var specificationString = match.Groups["specification"].Value;
            float alpha = -1;
            if (match.Groups["alpha"].Captures.Count > 0)
            {
                alpha = XpsParsingHelpers.ParseSingle(match.Groups["alpha"].Captures[0].Value);
            }
            var sourceCaptures = match.Groups["source"].Captures;
            var source = new float[sourceCaptures.Count];
            for (int i = 0; i < sourceCaptures.Count; i++)
            {
             
                source[i] = XpsParsingHelpers.ParseSingle(sourceCaptures[i].Value);
            }

            // A negative alpha means none was captured, so the constructor without alpha is used.
            if (alpha < 0)
                return new IccColorValue(ModuleSource.Create(context, context.GetPackage(specificationString).GetContent(), false), source);
            return new IccColorValue(ModuleSource.Create(context, context.GetPackage(specificationString).GetContent(), false), alpha, source);
        }

        throw new ArgumentException(string.Format("Specification {0} is invalid (not a color).", value));
    }

    private static bool ParseMessyRGB(string value, out ColorValue3 result)
    {
        // Only 7 or 9 characters after trimming are accepted, that is # plus 6 or 8 hex digits;
        // other lengths return false so the next parser is tried.
        var trimmed = value.Trim();
        result = null;
        if (!trimmed.StartsWith("#"))
            return false;

        if (trimmed.Length == 7)
        {
            // Example: #FF8000 parses to 0xFF8000, and FromArgb with one int reads R=255, G=128,
            // B=0 from the low three bytes.
            var color = System.Drawing.Color.FromArgb(int.Parse(trimmed.Substring(1), NumberStyles.HexNumber));
            result = new ColorValue5(color.R, color.G, color.B);
            return true;
        }

        if (trimmed.Length == 9)
        {
            // If the 8-digit value does not parse, the exception is swallowed and Blue is used, so
            // this branch returns true either way.
            var color = System.Drawing.Color.Blue;
            try
            {
                color = System.Drawing.Color.FromArgb(int.Parse(trimmed.Substring(1), NumberStyles.HexNumber));
            }
            catch (Exception) { }


            // The first hex pair is read as alpha: #80FF0000 gives A=128, R=255, G=0, B=0.
            result = new ColorValue5(color.A, color.R, color.G, color.B);
            return true;
        }

        return false;
    }

    private static bool ParseRGBA(string value, out ColorValue3 result)
    {
        var trimmed = value.Trim();
        result = null;
        // Only strings that start with rgba after trimming are handled; anything else returns
        // false for the next parser.
        if (!trimmed.StartsWith("rgba"))
            return false;

        var match = rgbaV4Regex.Match(value);

        if (match.Success)
        { 
            var captures = match.Groups["source"].Captures;

            var index = 0;
            var alpha = 1.0f;

            // A fourth capture is the alpha, otherwise alpha stays 1; rgba(10, 20, 30, 0.5) gives
            // alpha 0.5 with channels 10, 20 and 30 parsed as floats.
            if (captures.Count == 4)
            {
                alpha = XpsParsingHelpers.ParseSingle(captures[index + 3].Value);
            }

            var red = XpsParsingHelpers.ParseSingle(captures[index].Value);
            var green = XpsParsingHelpers.ParseSingle(captures[index + 1].Value);
            var blue = XpsParsingHelpers.ParseSingle(captures[index + 2].Value);
            result = new ColorValue5(alpha, red, green, blue);
            return true;
        }
        return false;
    }

    protected ColorValue3()
    {
      
    }

    /// <summary>
    /// Scales a 0..1 value to 0..255, capping at 255 and truncating: 0.5 gives 127, 1.2 gives 255,
    /// and -0.1 gives -25.
    /// </summary>
    internal static int ToByteChannel(double value)
    {
        value *= 255;
        return value > 255 ? 255 : (int)value;
    }

    internal void EnsureNotFrozen()
    {
        ColorValue3 self = this;
        // Throws once Freeze has set the flag; nothing in this class clears it.
        if (self.isFrozen)
        {
            throw new InvalidOperationException("Color has been frozen and should be considered for read-only operations.");
        }
    }

    /// <summary>
    /// Subclass overrides must call this base method, or EnsureNotFrozen will not start throwing.
    /// </summary>
    internal virtual void Freeze()
    {
        isFrozen = true;
    }

    internal abstract string ToCssString();

    public abstract System.Drawing.Color ToSystemColor();

    internal abstract ColorValue3 Clone();
}
