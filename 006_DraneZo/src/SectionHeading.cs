/*
 * Parses a numbered heading out of a text using a shared regex with two named capture groups, one
 * for the first number and one for the repeated level parts. Parse sets the position from the last
 * number and builds a title template. It then removes the matched span from the caller's string
 * and passes the title, with a table string replaced by the position, to dcks. A failed match or a
 * number that cannot be parsed returns null and leaves the text unchanged.
 */
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Numbered heading parsed from the beginning of a text.
/// </summary>
internal sealed class SectionHeading : HeadingBase
{
    #region Fields

    /// <summary>
    /// Title template built by Parse. It keeps the raw form, not the text with the position filled
    /// in that goes to dcks.
    /// </summary>
    private string title;

    /// <summary>
    /// Never set by Parse; it stays 0 unless SetPriority is called.
    /// </summary>
    private short priority;

    /// <summary>
    /// Numeric value of the last level parsed.
    /// </summary>
    private int position;

    /// <summary>
    /// Created once and shared by all calls; it ignores case and lets anchors match at line starts.
    /// </summary>
    private static Regex pattern = new Regex(StringTable.bjbg(391536165), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);

    #endregion

    #region Properties

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public short GetPriority()
    {
        return priority;
    }

    public void SetPriority(short value)
    {
        priority = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    #endregion

    #region Methods

    internal static Match MatchHeading(string text)
    {
        return pattern.Match(text);
    }

    /// <summary>
    /// Parses a heading from the text and removes it from the text.
    /// </summary>
    /// <param name="text">Text to parse</param>
    /// <returns>The heading, or null if none was found</returns>
    internal static SectionHeading Parse(ref string text)
    {
        Match match = MatchHeading(text);
        if (!match.Success)
        {
            return null;
        }

        CaptureCollection first = match.Groups[StringTable.bjbg(391536220)].Captures;
        CaptureCollection levels = match.Groups[StringTable.bjbg(391536232)].Captures;
        SectionHeading heading = new SectionHeading();
        // Single-number case: trailing dots are trimmed before parsing, so "3." gives position 3
        // and the title is a fixed table string.
        if (levels.Count == 0)
        {
            int number;
            if (!int.TryParse(first[0].Value.TrimEnd('.'), out number))
            {
                return null;
            }
            heading.SetPosition(number);
            heading.SetTitle(StringTable.bjbg(391536231));
        }
        else
        {
            int number;
            // Multi-level case: the last level is the position. A number beyond int range fails
            // TryParse and returns null.
            if (!int.TryParse(levels[levels.Count - 1].Value.TrimEnd('.'), out number))
            {
                return null;
            }
            heading.SetPosition(number);

            StringBuilder builder = new StringBuilder();
            builder.Append(first[0].Value);
            for (int index = 0; index < levels.Count - 1; index++)
            {
                builder.Append(levels[index].Value);
            }
            // With first "1." and levels "2.", "5.", the title so far is "1.2." followed by a '\0'
            // character, and the position is 5.
            builder.Append('\0');
            if (levels[levels.Count - 1].Value.LastIndexOf(StringTable.bjbg(391512419)) != -1)
            {
                builder.Append('.');
            }
            heading.SetTitle(builder.ToString());
        }

        // Only the parsed match is removed from the text.
        text = text.Remove(match.Index, match.Length);
        // The stored title keeps its template form; only the copy passed to dcks has the table
        // string replaced by the position.
        heading.dcks(heading.GetTitle().Replace(StringTable.bjbg(391536252), heading.GetPosition().ToString()));
        return heading;
    }

    public override void Accept(IItemAppender appender)
    {
        appender.AppendItem(this);
    }

    #endregion
}
