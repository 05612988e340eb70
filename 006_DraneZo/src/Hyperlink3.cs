/// <summary>
/// Parses a numbering match from a text and turns it into a text run that holds the number and a
/// template built from the match. Parse removes the matched characters from the caller's string
/// through the ref parameter. It returns null when nothing matches or the number can't be read.
/// </summary>
internal sealed class Hyperlink3 : FormattedTextRun {
    private string template;
    private short level;
    private int number;
    /// <summary>
    /// The pattern is compiled once for the type. It matches ignoring case, across lines, and with
    /// whitespace inside the pattern ignored.
    /// </summary>
    private static System.Text.RegularExpressions.Regex Pattern = new System.Text.RegularExpressions.Regex(StringTable5.Lookup(-844736334), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
    public int GetNumber() {
        return number;
    }
    public void SetNumber(int value) {
        number = value;
    }
    public short GetLevel() {
        return level;
    }
    public void SetLevel(short value) {
        level = value;
    }
    public string GetText3() {
        return template;
    }
    public void SetText2(string value) {
        template = value;
    }
    internal static System.Text.RegularExpressions.Match MatchPattern(string text) {
        return Pattern.Match(text);
    }
    internal static Hyperlink3 Parse(ref string text) {
        System.Text.RegularExpressions.Match match = MatchPattern(text);
        if (match.Success) {
            System.Text.RegularExpressions.CaptureCollection prefixes = match.Groups[StringTable5.Lookup(-844736165)].Captures;
            System.Text.RegularExpressions.CaptureCollection numbers = match.Groups[StringTable5.Lookup(-844736145)].Captures;
            Hyperlink3 result = new Hyperlink3();
            // With no captures in the numbers group, the number comes from the first prefix
            // capture with trailing dots trimmed, and a fixed template is used.
            if (numbers.Count == 0) {
                int value;
                if (!int.TryParse(prefixes[0].Value.TrimEnd('.'), out value)) {
                    return null;
                }
                result.SetNumber(value);
                result.SetText2(StringTable5.Lookup(-844736140));
            } else {
                int value;
                // Otherwise the last numbers capture supplies the number. The template keeps the
                // first prefix and every earlier numbers capture, then a NUL marker: captures 1.,
                // 2. and 7. give number 7 and the template prefix, 1.2., then NUL.
                if (!int.TryParse(numbers[numbers.Count - 1].Value.TrimEnd('.'), out value)) {
                    return null;
                }
                result.SetNumber(value);
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(prefixes[0].Value);
                for (int i = 0; i < numbers.Count - 1; i++) {
                    builder.Append(numbers[i].Value);
                }
                builder.Append('\0');
                // A dot is appended after the marker when the last capture contains the looked-up
                // string.
                if (numbers[numbers.Count - 1].Value.LastIndexOf(StringTable5.Lookup(-844757322)) != -1) {
                    builder.Append('.');
                }
                result.SetText2(builder.ToString());
            }
            // Only the parsed match is removed from the text.
            text = text.Remove(match.Index, match.Length);
            // The run's text is the template with the looked-up placeholder replaced by the
            // number, so it can only be set once the template is final.
            result.SetText(result.GetText3().Replace(StringTable5.Lookup(-844736133), result.GetNumber().ToString()));
            return result;
        }
        return null;
    }
    public override void Attach(IVisitor7 visitor) {
        visitor.Visit(this);
    }
}
