/*
 * Parses a leading token out of a string with one shared regex and stores its number and a built
 * text on a FieldRun. Accept then hands the run to a visitor. The level is only stored and read
 * back here.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class FieldRun : TextStyle4
{
    /// <summary>
    /// Static and shared by every call. The pattern, and the group names that ParseToken reads,
    /// come from decoded strings.
    /// </summary>
    private static Regex tokenRegex = new Regex(StringDecoder2.GetString(1580726339), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);

    private short level;
    private string text;
    private int number;

    internal int GetNumber()
    {
        return number;
    }

    internal void SetNumber(int value)
    {
        number = value;
    }

    internal short GetLevel()
    {
        return level;
    }

    internal void SetLevel(short value)
    {
        level = value;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string value)
    {
        text = value;
    }

    internal static Match MatchToken(string s)
    {
        return tokenRegex.Match(s);
    }

    /// <summary>
    /// Returns null and leaves s untouched when nothing matches. int.Parse throws if the chosen
    /// capture is not a valid Int32.
    /// </summary>
    internal static FieldRun ParseToken(ref string s)
    {
        Match match = MatchToken(s);
        if (match.Success)
        {
            CaptureCollection captureCollection1 = match.Groups[StringDecoder2.GetString(1580726392)].Captures;
            CaptureCollection captureCollection2 = match.Groups[StringDecoder2.GetString(1580726284)].Captures;
            FieldRun cmd = new FieldRun();
            // With no captures in the second group, the number is the first group's first capture
            // with trailing dots trimmed, so "12." gives 12.
            if (captureCollection2.Count == 0)
            {
                cmd.SetNumber(int.Parse(captureCollection1[0].Value.TrimEnd('.'), CultureInfo.InvariantCulture));
                cmd.SetText(StringDecoder2.GetString(1580726273));
            }
            else
            {
                // The number comes from the second group's last capture. The text is the first
                // group's capture, then every earlier second-group capture, then a NUL.
                cmd.SetNumber(int.Parse(captureCollection2[captureCollection2.Count - 1].Value, CultureInfo.InvariantCulture));
                StringBuilder paramStack = new StringBuilder();
                paramStack.Append(captureCollection1[0].Value);
                for (int i = 0; i < captureCollection2.Count - 1; ++i)
                {
                    paramStack.Append(captureCollection2[i].Value);
                }

                paramStack.Append('\0');
                // A dot follows the NUL only when the last capture contains the decoded substring.
                if (captureCollection2[captureCollection2.Count - 1].Value.LastIndexOf(StringDecoder2.GetString(1580704052)) != -1)
                {
                    paramStack.Append('.');
                }

                cmd.SetText(paramStack.ToString());
            }

            // Replace strips every match from s, not only the one parsed here.
            s = tokenRegex.Replace(s, string.Empty);
            return cmd;
        }

        return null;
    }

    public override void Accept(IVisitor5 doc)
    {
        doc.Visit(this);
    }
}
