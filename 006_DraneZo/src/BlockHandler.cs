/*
 * Handles text enclosed in delimiters. Text starting with one of four block prefixes first
 * switches the resolver into centered block layout with line breaks on and extra spacing. The text
 * is then parsed by a FormulaParser, and the results are either queued on the resolver or returned
 * as one group. Block settings are reset afterwards.
 */
using System.Collections.Generic;

internal sealed class BlockHandler : ParserBase2
{
	/// <summary>
	/// Kept in a field so that the exit step reapplies the same spacing that was computed on entry.
	/// </summary>
	private float extraSpacing;

	public override bool CanParse(string text)
	{
		if (Source.IsSuspended())
		{
			return false;
		}
		return TextUtils.IsEnclosedInDelimiters(text);
	}

	public override CommandResult ParseCore(string text)
	{
		bool isBlock = IsBlock(text);
		bool restoresLineBreak = IsLineBreakBlock(text);
		if (isBlock)
		{
			Resolver.SetInBlock(on: true);
			Resolver.SetLineBreak(on: true);
			Resolver.GetLineSettings().SetEnabled(isEnable: false);
			Resolver.SetHorizontalAlignment(Alignment7.Center);
			Resolver.SetAlignment(Alignment7.Center);
			// float.MinValue means no line spacing is set, so spacing is 4; otherwise it is 4 + 2
			// = 6.
			extraSpacing = ((Resolver.GetLineSpacing() == float.MinValue) ? 0f : 2f);
			Resolver.SetSpacing(4f + extraSpacing);
		}
		FormulaParser parser = new FormulaParser(Resolver);
		List<CommandResult> results = parser.ParseText(text);
		Resolver.ApplyResults(results);
		CommandResult result = null;
		if (results.Count > 0)
		{
			// Inside a table or list the group is queued on the resolver instead of being
			// returned, so result stays null.
			if (Resolver.IsInTable() || Resolver.IsInList())
			{
				CommandResult group = ElementFactory7.CreateGroup(Resolver, results.ToArray());
				Resolver.GetPendingResults().Add(group);
			}
			else
			{
				result = AppContext2.GetInstance().GetElementFactory().CreateGroup(results.ToArray());
			}
		}
		if (isBlock)
		{
			// Only the fourth block prefix, tested by IsLineBreakBlock, restores the saved
			// line-break state; the other three leave breaks on.
			if (restoresLineBreak)
			{
				Resolver.SetLineBreakState(Resolver.GetSavedLineBreakState());
			}
			else
			{
				Resolver.SetLineBreak(on: true);
			}
			Resolver.SetAlignment(Resolver.GetDefaultAlignment());
			Resolver.SetSpacing(4f + extraSpacing);
		}
		// Reset whether or not a block was entered.
		Resolver.SetInBlock(on: false);
		SetCurrentName(null);
		return result;
	}

	private static bool IsBlock(string text)
	{
		if (!text.StartsWith(StringTable5.Lookup(-844372729)))
		{
			if (!text.StartsWith(StringTable5.Lookup(-843787244)))
			{
				if (!text.StartsWith(StringTable5.Lookup(-845000521)))
				{
					return text.StartsWith(StringTable5.Lookup(-843787070));
				}
			}
		}
		return true;
	}

	private static bool IsLineBreakBlock(string text)
	{
		return text.StartsWith(StringTable5.Lookup(-843787070));
	}

	/// <summary>
	/// Registers this handler under eight keys; Dictionary.Add throws if a key is already present.
	/// </summary>
	internal override void Load(Dictionary<string, ParserBase2> handlers)
	{
		handlers.Add(StringTable5.Lookup(-844751169), this);
		handlers.Add(StringTable5.Lookup(-844227477), this);
		handlers.Add(StringTable5.Lookup(-843786980), this);
		handlers.Add(StringTable5.Lookup(-844372729), this);
		handlers.Add(StringTable5.Lookup(-845000521), this);
		handlers.Add(StringTable5.Lookup(-843787244), this);
		handlers.Add(StringTable5.Lookup(-843787070), this);
		handlers.Add(StringTable5.Lookup(-843786890), this);
	}
}
