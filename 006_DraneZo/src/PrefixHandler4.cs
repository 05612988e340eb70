using System;
using System.Collections.Generic;

internal sealed partial class PrefixHandler4 : ParserBase2
{

	/// <summary>
	/// GetStart returns the first prefix that matches. A prefix listed before a longer prefix that
	/// starts with it would shadow that longer one.
	/// </summary>
	private static readonly string[] headers = new string[]
	{
		StringTable5.Lookup(-843776934),
		StringTable5.Lookup(-843776916),
		StringTable5.Lookup(-843776912),
		StringTable5.Lookup(-843777020),
		StringTable5.Lookup(-843777001)
	};

	/// <summary>
	/// Determines whether the specified text starts with one of the known prefixes.
	/// </summary>
	/// <param name="opChars">The text.</param>
	/// <returns><c>true</c> if a known prefix is found; otherwise, <c>false</c>.</returns>
	public override System.Boolean CanParse(System.String opChars)
	{
		return GetStart(opChars) != null;
	}

	/// <summary>
	/// Parses the specified text.
	/// </summary>
	/// <param name="opChars">The text.</param>
	/// <returns></returns>
	public override CommandResult ParseCore(System.String opChars)
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		var lastEolPos = TextScanner.blbn(opChars, TextScanner.eye.Simple, builder);
		// The current name is the text after the position that TextScanner.blbn returns. This
		// parser always returns null.
		SetCurrentName(opChars.Substring(lastEolPos));

		return null;
	}

	private static System.String GetStart(System.String line)
	{
		foreach (System.String start in headers)
		{
			// StartsWith without a comparison argument compares by the current culture.
			if (line.StartsWith(start))
			{
				return start;
			}
		}

		return null;
	}

	/// <summary>
	/// One instance is registered under every prefix. Dictionary.Add throws if any prefix is
	/// already a key.
	/// </summary>
	internal override void Load(Dictionary<string, ParserBase2> parsers)
	{
		foreach (System.String start in headers)
		{
			parsers.Add(start, this);
		}
	}

}
