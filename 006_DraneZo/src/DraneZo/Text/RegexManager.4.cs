/*
 * Wraps the Regex class in small helpers for matching, testing and replacing text against a
 * pattern string. Each helper builds its Regex through CreateRegex and then runs a single
 * operation on the input, so nothing is cached between calls. The overloads without options use
 * RegexOptions.None.
 */
using System;
using System.Text.RegularExpressions;

namespace DraneZo.Text
{
    /// <summary>
    /// Helper class for regexp
    /// </summary>
    public static class RegexManager
    {
        internal static Regex CreateRegex(string pattern)
        {
            return CreateRegex(pattern, RegexOptions.None);
        }

        /// <summary>
        /// All helpers end here, so an invalid pattern surfaces as the Regex constructor's
        /// ArgumentException on any of them.
        /// </summary>
        internal static Regex CreateRegex(string pattern, RegexOptions options)
        {
            return new Regex(pattern, options);
        }

        /// <summary>
        /// When nothing matches, the returned Match has Success false instead of being null.
        /// </summary>
        internal static Match FindMatch(string input, string pattern)
        {
            return CreateRegex(pattern).Match(input);
        }

        internal static Match FindMatch(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Match(input);
        }

        internal static MatchCollection FindAllMatches(string input, string pattern)
        {
            return CreateRegex(pattern).Matches(input);
        }

        internal static MatchCollection FindAllMatches(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Matches(input);
        }

        internal static bool IsPatternMatch(string input, string pattern)
        {
            return CreateRegex(pattern).IsMatch(input);
        }

        internal static bool IsPatternMatch(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).IsMatch(input);
        }

        /// <summary>
        /// Forwards RegexOptions.None, matching the default of the two-argument CreateRegex.
        /// </summary>
        internal static string ReplacePattern(string input, string pattern, string replacement)
        {
            return ReplacePattern(input, pattern, replacement, RegexOptions.None);
        }

        internal static string ReplacePattern(string input, string pattern, string replacement, RegexOptions options)
        {
            return CreateRegex(pattern, options).Replace(input, replacement);
        }

        /// <summary>
        /// The evaluator runs once per match and its result replaces that match's text.
        /// </summary>
        internal static string ReplacePattern(string input, string pattern, MatchEvaluator evaluator, RegexOptions options)
        {
            return CreateRegex(pattern, options).Replace(input, evaluator);
        }
    }
}
