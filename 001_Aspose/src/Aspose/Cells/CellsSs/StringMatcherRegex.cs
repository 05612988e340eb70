/*
 * Wraps a .NET Regex as a string matcher, built once in the constructor and reused for every
 * match.
 */
using System.Text.RegularExpressions;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
        /// <summary>
    /// Regex string mather
    /// </summary>
    internal class StringMatcherRegex : IStringMatcher
    {
        private readonly Regex m_Regex;

        public StringMatcherRegex(string reg, bool caseSensitive)
        {
            RegexOptions options = RegexOptions.None;
            if (!caseSensitive)
            {
                options |= RegexOptions.IgnoreCase;
            }
            // An invalid pattern throws ArgumentException here, when the matcher is built.
            m_Regex = new Regex(reg, options);
        }

        public bool Match(string val)
        {
            // IsMatch finds the pattern anywhere in the text unless it is anchored. A null value
            // throws ArgumentNullException.
            return m_Regex.IsMatch(val);
        }
    }
}
