/*
 * Routes every regex operation through one factory, so that a shared match timeout and an optional
 * non-backtracking engine apply to all patterns. Each Match, Matches, IsMatch and Replace overload
 * builds a new Regex through CreateRegex and runs one operation on it, so changes to the static
 * settings affect only calls made afterwards.
 */
using System;
using System.Text.RegularExpressions;


namespace DraneZo.Text;

public static class RegexManager
{
    private static bool _nonBacktracking;

    /// <summary>
    /// Passed to every Regex that CreateRegex builds. A match that runs longer than this throws
    /// RegexMatchTimeoutException, so the default stops a runaway pattern after one second.
    /// </summary>
    public static TimeSpan MatchTimeout { get; set; } = TimeSpan.FromMilliseconds(1000); // Default value

    public static bool NonBacktracking
    {
        get => _nonBacktracking;
        set => _nonBacktracking = value;
    }

    internal static Regex CreateRegex(string pattern)
    {
        return CreateRegex(pattern, RegexOptions.None);
    }

    internal static Regex CreateRegex(string pattern, RegexOptions options)
    {
        if (NonBacktracking)
        {
            // The flag is OR'ed onto the caller's flags, so a request for IgnoreCase becomes
            // IgnoreCase | NonBacktracking rather than being replaced.
            options |= RegexOptions.NonBacktracking;
        }

        return new Regex(pattern, options, MatchTimeout);
    }

    internal static Match Match(string input, string pattern)
    {
        return CreateRegex(pattern).Match(input);
    }

    internal static Match Match(string input, string pattern, RegexOptions options)
    {
        return CreateRegex(pattern, options).Match(input);
    }

    internal static MatchCollection Matches(string input, string pattern)
    {
        return CreateRegex(pattern).Matches(input);
    }

    internal static MatchCollection Matches(string input, string pattern, RegexOptions options)
    {
        return CreateRegex(pattern, options).Matches(input);
    }

    internal static bool IsMatch(string input, string pattern)
    {
        return CreateRegex(pattern).IsMatch(input);
    }

    internal static bool IsMatch(string input, string pattern, RegexOptions options)
    {
        return CreateRegex(pattern, options).IsMatch(input);
    }

    internal static string Replace(string input, string pattern, string replacement)
    {
        return Replace(input, pattern, replacement, RegexOptions.None);
    }

    internal static string Replace(string input, string pattern, string replacement, RegexOptions options)
    {
        return CreateRegex(pattern, options).Replace(input, replacement);
    }

    internal static string Replace(string input, string pattern, MatchEvaluator evaluator, RegexOptions options)
    {
        return CreateRegex(pattern, options).Replace(input, evaluator);
    }
}
