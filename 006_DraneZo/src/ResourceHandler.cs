/*
 * Parser registered under two table prefixes. It resolves a fixed table entry and returns a result
 * wrapping its child list. When there are no children, it records a name derived from the
 * split-off stream text and returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceHandler : ParserBase2
{
	public override bool CanParse(string value)
	{
		if (value.StartsWith(StringTable5.Lookup(-843784458)))
		{
			return true;
		}
		if (value.StartsWith(StringTable5.Lookup(-844160685)))
		{
			return true;
		}
		return false;
	}

	public override CommandResult ParseCore(string value)
	{
		string content = null;
		string streams = null;
		if (!Source.IsSkipped())
		{
			TextScanner.SplitContent(value, out content, out streams);
		}
		CommandResult result = Resolver.Resolve(StringTable5.Lookup(-844756260));
		List<CommandResult> children = TextUtils.GetChildList(result);
		if (!Source.IsStrict())
		{
			Resolver.Validate(children);
		}
		if (children.Count > 0)
		{
			return AppContext2.GetCurrent().GetFactory().CreateResult(children.ToArray());
		}
		SetCurrentName(TextUtils.TrimBeforeSuffix(streams));
		return null;
	}

	internal override void Load(Dictionary<string, ParserBase2> handlers)
	{
		// Dictionary.Add throws if either key is already registered.
		handlers.Add(StringTable5.Lookup(-843784458), this);
		handlers.Add(StringTable5.Lookup(-844160685), this);
	}
}
