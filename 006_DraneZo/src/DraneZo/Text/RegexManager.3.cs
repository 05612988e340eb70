/*
 * Wraps every regular-expression operation so each pattern is compiled into a new Regex that
 * carries the shared match timeout. Every find, test and replace helper routes through the
 * two-argument CreateRegex, so one static timeout governs all of them. Changing MatchTimeout
 * affects only regexes built afterwards, and nothing is cached between calls.
 */
using System;
using System.Text.RegularExpressions;

namespace DraneZo.Text
{
    ///<summary>
    /// All regex calls should go through this class. This class ensures that every regex has a timeout configured.
    ///</summary>
    public static class RegexManager
    {
        internal static Regex CreateRegex(string pattern)
        {
            return CreateRegex(pattern, RegexOptions.None);
        }

        internal static Regex CreateRegex(string pattern, RegexOptions options)
        {
            // A timeout outside the range Regex accepts makes this constructor throw, so a bad
            // MatchTimeout value surfaces on the next call rather than when it is set.
            return new Regex(pattern, options, _timeout);
        }

        internal static Match FindMatch(string value, string pattern)
        {
            return CreateRegex(pattern).Match(value);
        }

        internal static Match FindMatch(string value, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Match(value);
        }

        internal static MatchCollection FindAllMatches(string value, string pattern)
        {
            // The collection is filled lazily, so a timeout can surface while the caller
            // enumerates it, not here.
            return CreateRegex(pattern).Matches(value);
        }

        internal static MatchCollection FindAllMatches(string value, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Matches(value);
        }

        internal static bool IsPatternMatch(string value, string pattern)
        {
            return CreateRegex(pattern).IsMatch(value);
        }

        internal static bool IsPatternMatch(string value, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).IsMatch(value);
        }

        internal static string ReplacePattern(string value, string pattern, string replacement)
        {
            return ReplacePattern(value, pattern, replacement, RegexOptions.None);
        }

        internal static string ReplacePattern(string value, string pattern, string replacement, RegexOptions options)
        {
            return CreateRegex(pattern, options).Replace(value, replacement);
        }

        internal static string ReplacePattern(string value, string pattern, MatchEvaluator evaluator, RegexOptions options)
        {
            // A timeout during replacement throws RegexMatchTimeoutException, so no partial result
            // is returned.
            return CreateRegex(pattern, options).Replace(value, evaluator);
        }

        ///<summary>
        /// All regex calls should ensure a timeout is configured. Other timeout values can be assigned as appropriate.
        ///</summary>
        /// <remarks>
        /// Default value is 1 second.
        /// </remarks>
        public static TimeSpan MatchTimeout
        {
            // The field is static, so the change applies to all later callers, and no validation
            // happens here.
            set { _timeout = value; }
            get { return _timeout; }
        }

        private static TimeSpan _timeout = TimeSpan.FromMilliseconds(1000d);
    }
}
