/*
 * Regex wrapper exposed to a dynamic member system. Flag letters configure the expression, IsMatch
 * stores the latest match and its input, and ReplacePattern replaces the first occurrence or, with
 * the global flag, every occurrence. The overrides route numeric member ids to these fields and
 * methods for setting, getting and invoking, and fall back to the base class for unknown ids.
 */
using System.Text.RegularExpressions;

internal sealed class PatternMatcher2 : DynamicMemberBase
{
	public Regex regex;

	public Match match;

	public bool global;

	public string input;

	public PatternMatcher2(string pattern, string flags)
	{
		Configure(this, pattern, flags);
	}

	/// <summary>
	/// Reads flags letter by letter: i, m and c map to regex options, g only sets the global field,
	/// and any other letter is ignored. Culture-invariant matching is always on, so "gi" gives
	/// IgnoreCase | CultureInvariant with global set to true.
	/// </summary>
	private static void Configure(PatternMatcher2 matcher, string pattern, string flags)
	{
		int num = (int)RegexOptions.CultureInvariant;
		for (int num2 = 0; num2 < flags.Length; num2++)
		{
			switch (flags[num2])
			{
			case 'i':
				num |= (int)RegexOptions.IgnoreCase;
				break;
			case 'm':
				num |= (int)RegexOptions.Multiline;
				break;
			case 'c':
				num |= (int)RegexOptions.Compiled;
				break;
			case 'g':
				matcher.global = true;
				break;
			}
		}
		matcher.regex = new Regex(pattern, (RegexOptions)num);
	}

	/// <summary>
	/// Overwrites the stored match and input on every call, so they reflect only the latest test.
	/// </summary>
	public bool IsMatch(string text)
	{
		match = regex.Match(text);
		input = text;
		return match.Success;
	}

	public string ReplacePattern(string text, string replacement)
	{
		PatternMatcher2 reference = this;
		
		if (reference.global)
		{
			PatternMatcher2 reference2 = this;
			
			return reference2.regex.Replace(text, replacement);
		}
		// Without the global flag, only the first occurrence is replaced.
		return regex.Replace(text, replacement, 1);
	}

	public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 4949376:
			input = StringOps.ahhb(value);
			return value;
		case 1821933:
			global = StringOps.ahhg(value);
			return value;
		case 109:
			match = (Match)value;
			return value;
		case 1723805383:
			regex = (Regex)value;
			return value;
		default:
			return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
		}
	}

	/// <summary>
	/// Two method ids return a binding to this object and that id instead of a field value.
	/// </summary>
	public override object GetFlags(string name, int id, bool first, bool second, bool third)
	{
		if (id <= 4949376)
		{
			if (id == 1821933)
			{
				return global;
			}
			if (id == 4949376)
			{
				return input;
			}
		}
		else
		{
			int num = id;
			
			if (num == 52644165)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1581031278), 52644165);
			}
			if (num == 724060212)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1580436775), 724060212);
			}
			if (num == 1723805383)
			{
				return regex;
			}
		}
		if (id == 109)
		{
			return match;
		}
		return base.GetFlags(name, id, first, second, third);
	}

	public override object Invoke(string name, int id, object[] args)
	{
		int num = id;
		
		if (num != 52644165)
		{
			if (num == 724060212)
			{
				return ReplacePattern(StringOps.ahhb(args[0]), StringOps.ahhb(args[1]));
			}
		}
		else
		{
			return IsMatch(StringOps.ahhb(args[0]));
		}
		return base.Invoke(name, id, args);
	}

	/// <summary>
	/// Adds four member names, then passes the list on to the base handler.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579384016));
		names.Add(StringDecoder2.GetString(1579383869));
		names.Add(StringDecoder2.GetString(1580711584));
		names.Add(StringDecoder2.GetString(1579579957));
		base.SetHandler(names);
	}
}
