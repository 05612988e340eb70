/*
 * Wraps Regex construction so that every match, search and replace helper builds a fresh Regex
 * carrying the shared match timeout. Each helper goes through CreateRegex, which reads the static
 * timeout when the Regex is constructed. Changing MatchTimeout therefore affects only regexes
 * created afterwards, and no instance is kept between calls.
 */
using System;
using System.Text.RegularExpressions;

namespace DraneZo.Text
{
    /// <summary>
    /// Provides pre-configured regex operations with ReDoS-safe matchTimeout.
    /// </summary>
    public static class RegexManager
    {
        /// <summary>
        /// Default matchTimeout for regex operations. Protects against ReDoS
        /// (Regular Expression Denial of Service) via catastrophic backtracking.
        /// </summary>
        private static TimeSpan matchTimeout = TimeSpan.FromMilliseconds(1000);

        /// <summary>
        /// Gets or sets the default regex matchTimeout. Default is 1 second.
        /// </summary>
        public static TimeSpan MatchTimeout
        {
            get { return matchTimeout; }
            // There is no validation here. A value the Regex constructor rejects, such as a
            // negative span other than Regex.InfiniteMatchTimeout, raises
            // ArgumentOutOfRangeException on the next CreateRegex call rather than at assignment.
            set { matchTimeout = value; }
        }

        internal static Regex CreateRegex(string pattern)
        {
            return CreateRegex(pattern, RegexOptions.None);
        }

        internal static Regex CreateRegex(string pattern, RegexOptions options)
        {
            // An invalid pattern throws ArgumentException here. A match that runs past the timeout
            // throws RegexMatchTimeoutException from whichever operation is running.
            return new Regex(pattern, options, matchTimeout);
        }

        internal static Match Match(string input, string pattern)
        {
            return CreateRegex(pattern).Match(input);
        }

        internal static Match MatchWithOptions(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Match(input);
        }

        internal static MatchCollection MatchAll(string input, string pattern)
        {
            // MatchCollection is filled lazily, so a timeout may surface while the caller
            // enumerates it or reads Count, not inside this call.
            return CreateRegex(pattern).Matches(input);
        }

        internal static MatchCollection MatchAllWithOptions(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).Matches(input);
        }

        internal static bool IsMatch(string input, string pattern)
        {
            return CreateRegex(pattern).IsMatch(input);
        }

        internal static bool IsMatchWithOptions(string input, string pattern, RegexOptions options)
        {
            return CreateRegex(pattern, options).IsMatch(input);
        }

        internal static string Replace(string input, string pattern, string replacement)
        {
            return ReplaceWithOptions(input, pattern, replacement, RegexOptions.None);
        }

        internal static string ReplaceWithOptions(string input, string pattern, string replacement, RegexOptions options)
        {
            return CreateRegex(pattern, options).Replace(input, replacement);
        }

        internal static string ReplaceWithEvaluator(string input, string pattern, MatchEvaluator evaluator, RegexOptions options)
        {
            return CreateRegex(pattern, options).Replace(input, evaluator);
        }
    }
}
