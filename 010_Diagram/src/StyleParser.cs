/*
 * Static parsers that turn style attribute text into drawing values: lengths, number lists, line
 * caps and joins, font kind, weight and style, an on/off stroke flag, transform lists and path
 * segments. Most trim and lowercase their input, compare it with fixed strings and fall back to a
 * default on empty or unrecognized text instead of throwing. ParseNumbers runs every token through
 * ParseLength, and ParseTransforms feeds each argument list to ParseNumbers. ParsePathData parses
 * its numbers with ParseLength and wraps each command with CreateSegment.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class StyleParser
{
    /// <summary>
    /// Five fixed strings are stripped from a trimmed, lowercased copy before an invariant-culture
    /// parse. The lowercased original is then tested for four of them in turn, and the first hit
    /// sets the scale (÷100, ×16, ×1.333 or ×96), e.g. 2 with the last-tested string gives 192. The
    /// first stripped string is removed but never scales. Empty or unparseable text yields 0.
    /// </summary>
    public static Single ParseLength(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return 0.0f;
        }
        String f = e.Trim().ToLower()
            .Replace(StringTable.GetString2(-231431488), String.Empty)
            .Replace(StringTable.GetString2(-231469837), String.Empty)
            .Replace(StringTable.GetString2(-231431463), String.Empty)
            .Replace(StringTable.GetString2(-231470051), String.Empty)
            .Replace(StringTable.GetString2(-231470058), String.Empty);
        e = e.ToLower();
        Single i;
        if (Single.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out i))
        {
            if (e.Contains(StringTable.GetString2(-231431463)))
            {
                return i / 100.0f;
            }
            if (e.Contains(StringTable.GetString2(-231469837)))
            {
                return i * 16.0f;
            }
            if (e.Contains(StringTable.GetString2(-231470051)))
            {
                return i * 1.333f;
            }
            if (e.Contains(StringTable.GetString2(-231470058)))
            {
                return i * 96.0f;
            }
            return i;
        }
        return 0.0f;
    }

    public static Single[] ParseNumbers(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return new Single[0];
        }
        // Spaces and commas both separate, with empty entries dropped, so "1, 2" gives two tokens.
        // A tab between numbers stays inside one token, which then fails to parse and becomes 0.
        String[] co = e.Split(new Char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        List<Single> v;
        v = new List<Single>();
        foreach (String ch in co)
        {
            v.Add(ParseLength(ch));
        }
        return v.ToArray();
    }

    /// <summary>
    /// Two fixed strings map to Round and Square, and anything else, including empty text, is Flat;
    /// the string that selects Round here also selects LineJoin.Round.
    /// </summary>
    public static LineCap ParseLineCap(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return LineCap.Flat;
        }
        String f = e.Trim().ToLower();
        if (f == StringTable.GetString2(-231447235))
        {
            return LineCap.Round;
        }
        if (f == StringTable.GetString2(-231449687))
        {
            return LineCap.Square;
        }
        return LineCap.Flat;
    }

    public static LineJoin ParseLineJoin(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return LineJoin.Miter;
        }
        String f = e.Trim().ToLower();
        if (f == StringTable.GetString2(-231447235))
        {
            return LineJoin.Round;
        }
        if (f == StringTable.GetString2(-231281041))
        {
            return LineJoin.Bevel;
        }
        return LineJoin.Miter;
    }

    public static FontKind ParseStyleKind(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return FontKind.Default;
        }
        String f = e.Trim().ToLower();
        if (f == StringTable.GetString2(-231427604))
        {
            return FontKind.Serif;
        }
        if (f == StringTable.GetString2(-231344791))
        {
            return FontKind.SansSerif;
        }
        if (f == StringTable.GetString2(-231471411))
        {
            return FontKind.Monospace;
        }
        return FontKind.Default;
    }

    /// <summary>
    /// Only one fixed string yields On; everything else, including empty text, is Off.
    /// </summary>
    public static StrokeKind ParseBoolFlag(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return StrokeKind.Off;
        }
        String i = e.Trim().ToLower();
        if (i == StringTable.GetString2(-231460494))
        {
            return StrokeKind.On;
        }
        return StrokeKind.Off;
    }

    /// <summary>
    /// Two fixed strings force Bold and two force Regular. Any other text is read as an
    /// invariant-culture number where 600 or more is Bold, e.g. "700" is Bold and "500" is Regular.
    /// Text that fails to parse is caught and stays Regular.
    /// </summary>
    public static FontStyle ParseFontWeight(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return FontStyle.Regular;
        }
        String f = e.Trim().ToLower();
        if (f == StringTable.GetString2(-231471159) || f == StringTable.GetString2(-231471140))
        {
            return FontStyle.Bold;
        }
        if (f == StringTable.GetString2(-231281053) || f == StringTable.GetString2(-231471151))
        {
            return FontStyle.Regular;
        }
        FontStyle i = FontStyle.Regular;
        try
        {
            Double v = Double.Parse(f, CultureInfo.InvariantCulture);
            i = (v >= 600.0) ? FontStyle.Bold : FontStyle.Regular;
        }
        catch (Exception)
        {
        }
        return i;
    }

    /// <summary>
    /// Either of two fixed strings gives Italic, and all other text is Regular.
    /// </summary>
    public static FontStyle ParseFontStyle(String e)
    {
        if (String.IsNullOrEmpty(e))
        {
            return FontStyle.Regular;
        }
        String f = e.Trim().ToLower();
        if (f == StringTable.GetString2(-231471130) || f == StringTable.GetString2(-231471109))
        {
            return FontStyle.Italic;
        }
        return FontStyle.Regular;
    }

    public static List<IBoundsProvider> ParseTransforms(String e)
    {
        Single[] f;
        List<IBoundsProvider> i = new List<IBoundsProvider>();
        if (String.IsNullOrEmpty(e))
        {
            return i;
        }
        // The input is split by one pattern, and each non-empty piece must match a second pattern
        // whose group 1 is the transform name, lowercased, and group 2 its argument list. Pieces
        // that fail to match or carry an unknown name add nothing, and the result keeps input
        // order.
        String[] parts = Regex.Split(e.Trim(), StringTable.GetString2(-231281040));
        foreach (String @by in parts)
        {
            String id = @by.Trim();
            if (String.IsNullOrEmpty(id))
            {
                continue;
            }
            Match @as = Regex.Match(id, StringTable.GetString2(-231281087));
            if (@as.Success && @as.Groups.Count >= 3)
            {
                String pp = @as.Groups[1].Value.ToLower();
                String act = @as.Groups[2].Value;
                f = ParseNumbers(act);
                if (pp == StringTable.GetString2(-231281105))
                {
                    bfx @do = new bfx();
                    @do.pqa((f.Length > 0) ? f[0] : 0.0f);
                    @do.pqb((f.Length > 1) ? f[1] : 0.0f);
                    i.Add(@do);
                }
                else if (pp == StringTable.GetString2(-231281089))
                {
                    // One argument scales both axes, e.g. "2" gives 2 by 2, and with no arguments
                    // both axes are 1.
                    ScaleTransform @if = new ScaleTransform();
                    @if.ScaleX = (f.Length > 0) ? f[0] : 1.0f;
                    @if.ScaleY = (f.Length > 1) ? f[1] : @if.ScaleX;
                    i.Add(@if);
                }
                else if (pp == StringTable.GetString2(-231281101))
                {
                    // Missing angle and center values default to 0, so a lone angle keeps the
                    // center at (0, 0).
                    RotationTransform @in = new RotationTransform();
                    @in.Angle = (f.Length > 0) ? f[0] : 0.0f;
                    @in.CenterX = (f.Length > 1) ? f[1] : 0.0f;
                    @in.CenterY = (f.Length > 2) ? f[2] : 0.0f;
                    i.Add(@in);
                }
                else if (pp == StringTable.GetString2(-231281152))
                {
                    aft @is = new aft();
                    @is.jdz((f.Length > 0) ? f[0] : 0.0f);
                    i.Add(@is);
                }
                else if (pp == StringTable.GetString2(-231281132))
                {
                    SkewTransform ns = new SkewTransform();
                    ns.SetAngle((f.Length > 0) ? f[0] : 0.0f);
                    i.Add(ns);
                }
                else if (pp == StringTable.GetString2(-231280920))
                {
                    // Fewer than six numbers drops this transform entirely, and numbers past the
                    // sixth are ignored.
                    if (f.Length >= 6)
                    {
                        MatrixTransform on = new MatrixTransform();
                        on.SetTransform(new Matrix(f[0], f[1], f[2], f[3], f[4], f[5]));
                        i.Add(on);
                    }
                }
            }
        }
        return i;
    }

    public static List<IPathData> ParsePathData(String e)
    {
        aze f;
        List<Single> i;
        List<IPathData> v = new List<IPathData>();
        if (String.IsNullOrEmpty(e))
        {
            return v;
        }
        String @as;
        // The trimmed text is normalized with a fixed replacement before tokens are matched. Each
        // token is then either a command, which closes the previous one, or a number parsed with
        // ParseLength and appended to the pending list.
        String co = Regex.Replace(e.Trim(), StringTable.GetString2(-231280899), StringTable.GetString2(-231421870), RegexOptions.None);
        MatchCollection @do = Regex.Matches(co, StringTable.GetString2(-231280905), RegexOptions.None);
        // 0 marks that no command has been seen yet.
        f = 0;
        i = new List<Single>();
        foreach (Match id in @do)
        {
            @as = id.Value;
            if (Regex.IsMatch(@as, StringTable.GetString2(-231280985)))
            {
                // A command is emitted when the next command starts, even if it has no numbers,
                // so a bare middle command still produces a segment.
                if (f != 0)
                {
                    v.Add(CreateSegment(f, i));
                    i.Clear();
                }
                f = PathCommands.ParseCommand(@as);
            }
            else
            {
                i.Add(ParseLength(@as));
            }
        }
        // Flushes the last command, so the tokens command, 1, 2, command, 3 yield two segments
        // holding [1, 2] and [3].
        if (f != 0)
        {
            v.Add(CreateSegment(f, i));
        }
        return v;
    }

    private static IPathData CreateSegment(aze e, List<Single> f)
    {
        SampleSeries i = new SampleSeries();
        i.Transform(e);
        // The list is copied so the caller's later Clear cannot change the values handed to this
        // segment.
        i.Values(new List<Single>(f));
        return i;
    }
}
