/*
 * Collects non-empty lines in order and joins them into one string.
 */
using System.Collections;
using System.Text;

#pragma warning disable 1591

internal sealed class LineBuilder
{
    #region Constructors and Destructor

    public LineBuilder()
    {
    }

    #endregion

    #region Internal Methods

    internal void AddLine(string line)
    {
        if (line != null && line.Length > 0)
            this.lines.Add(line);
    }

    /// <summary>
    /// Returns the live list, so entries added through it skip AddLine's null and empty filter.
    /// </summary>
    internal ArrayList Lines()
    {
        return lines;
    }

    /// <summary>
    /// Each line, the last included, gets a trailing '\n': lines a and b give "a\nb\n", and no
    /// lines give an empty string.
    /// </summary>
    internal string ToText()
    {
        StringBuilder sb = new StringBuilder(100);
        for (int i = 0; i < lines.Count; i++)
        {
            string val = (string)this.lines[i];
            sb.Append(val).Append('\n');
        }
        return sb.ToString();
    }

    #endregion

    #region Private Fields

    private ArrayList lines = new ArrayList();

    #endregion
}
