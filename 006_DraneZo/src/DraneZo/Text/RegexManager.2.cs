/*
 * Thin static wrappers over .NET regular expressions for finding, testing and replacing patterns
 * in strings. Every helper builds a fresh Regex through CreateRegex on each call, so nothing is
 * cached between calls. The overloads without an options argument use RegexOptions.None. Each
 * helper takes the input string first and the pattern second.
 */
namespace DraneZo.Text
{
    using System.Text.RegularExpressions;

    public static class RegexManager
    {
    internal static Regex CreateRegex(string regularExpression)
    {
      return RegexManager.CreateRegex(regularExpression, RegexOptions.None);
    }

    /// <summary>
    /// The Regex constructor throws ArgumentException for an invalid pattern and
    /// ArgumentNullException for a null one, so every helper here passes those errors on to its
    /// caller.
    /// </summary>
    internal static Regex CreateRegex(string regularExpression, RegexOptions options)
    {
      return new Regex(regularExpression, options);
    }

    /// <summary>
    /// Returns only the first match. When nothing matches, the result is a Match whose Success is
    /// false, not null.
    /// </summary>
    internal static Match FindMatch(string sourceString, string regularExpression)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression);
      return regex.Match(sourceString);
    }

    internal static Match FindMatch(string sourceString, string regularExpression, RegexOptions options)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression, options);
      return regex.Match(sourceString);
    }

    internal static MatchCollection FindAllMatches(string sourceString, string regularExpression)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression);
      return regex.Matches(sourceString);
    }

    internal static MatchCollection FindAllMatches(string sourceString, string regularExpression, RegexOptions options)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression, options);
      return regex.Matches(sourceString);
    }

    internal static bool IsMatchPattern(string sourceString, string regularExpression)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression);
      return regex.IsMatch(sourceString);
    }

    internal static bool IsMatchPattern(string sourceString, string regularExpression, RegexOptions options)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression, options);
      return regex.IsMatch(sourceString);
    }

    /// <summary>
    /// Delegates to the four-argument overload with RegexOptions.None, so both string-replacement
    /// paths share one implementation.
    /// </summary>
    internal static string ReplacePattern(string sourceString, string regularExpression, string replacement)
    {
      return RegexManager.ReplacePattern(sourceString, regularExpression, replacement, RegexOptions.None);
    }

    internal static string ReplacePattern(string sourceString, string regularExpression, string replacement, RegexOptions options)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression, options);
      return regex.Replace(sourceString, replacement);
    }

    internal static string ReplacePattern(string sourceString, string regularExpression, MatchEvaluator evaluator, RegexOptions options)
    {
      Regex regex = RegexManager.CreateRegex(regularExpression, options);
      return regex.Replace(sourceString, evaluator);
    }
  }
}
