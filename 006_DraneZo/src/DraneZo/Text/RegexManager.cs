/*
 * Builds a new Regex for every call from the caller's pattern and options, applying two
 * process-wide settings: the match timeout and an optional switch to the non-backtracking engine.
 * Both are plain static fields read at construction time, so changing them affects only regexes
 * created afterwards, and no pattern is cached.
 */
using System;
using System.Text.RegularExpressions;

namespace DraneZo.Text;

public static class RegexManager
{
	private static bool nonBacktracking;

	/// <summary>
	/// Defaults to one second; a match running longer than this throws RegexMatchTimeoutException.
	/// </summary>
	private static TimeSpan matchTimeout = TimeSpan.FromMilliseconds(1000.0);

	public static TimeSpan MatchTimeout
	{
		get
		{
			return matchTimeout;
		}
		set
		{
			matchTimeout = value;
		}
	}

	public static bool NonBacktracking
	{
		get
		{
			return nonBacktracking;
		}
		set
		{
			nonBacktracking = value;
		}
	}

	internal static Regex CreateRegex(string pattern)
	{
		return CreateRegex(pattern, RegexOptions.None);
	}

	internal static Regex CreateRegex(string pattern, RegexOptions options)
	{
		// The flag is ORed into whatever options the caller passed, so options the
		// non-backtracking engine rejects, such as RightToLeft, make the constructor throw.
		if (NonBacktracking)
		{
			options |= RegexOptions.NonBacktracking;
		}
		return new Regex(pattern, options, matchTimeout);
	}

	internal static Match FindMatch(string input, string pattern)
	{
		return CreateRegex(pattern).Match(input);
	}

	internal static Match FindMatch(string input, string pattern, RegexOptions options)
	{
		return CreateRegex(pattern, options).Match(input);
	}

	internal static MatchCollection FindMatches(string input, string pattern)
	{
		// Matches are found lazily as the collection is enumerated, so a timeout can be thrown
		// there rather than here.
		return CreateRegex(pattern).Matches(input);
	}

	internal static MatchCollection FindMatches(string input, string pattern, RegexOptions options)
	{
		return CreateRegex(pattern, options).Matches(input);
	}

	internal static bool HasMatch(string input, string pattern)
	{
		return CreateRegex(pattern).IsMatch(input);
	}

	internal static bool HasMatch(string input, string pattern, RegexOptions options)
	{
		return CreateRegex(pattern, options).IsMatch(input);
	}

	internal static string ReplaceMatches(string input, string pattern, string replacement)
	{
		return ReplaceMatches(input, pattern, replacement, RegexOptions.None);
	}

	internal static string ReplaceMatches(string input, string pattern, string replacement, RegexOptions options)
	{
		return CreateRegex(pattern, options).Replace(input, replacement);
	}

	internal static string ReplaceMatchesWithEvaluator(string input, string pattern, MatchEvaluator evaluator, RegexOptions options)
	{
		return CreateRegex(pattern, options).Replace(input, evaluator);
	}
}
