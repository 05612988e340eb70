/*
 * An argument rule with two named arguments. It parses a value into at most two tokens and puts
 * each token under one argument name.
 */
using System.Collections.Generic;

internal sealed class RangeFeatureRule : ArgumentListBase
{
	public override string Label => StringTable5.Lookup(-844736617);

	public override ValueKind3 Kind => (ValueKind3)218;

	public override bool IsFallback => false;

	public override CssValue Category()
	{
		return Registry6.Defaults.enel;
	}

	public override List<string> ArgumentNames()
	{
		List<string> list = new List<string>();
		list.Add(StringTable5.Lookup(-844736535));
		list.Add(StringTable5.Lookup(-844736520));
		return list;
	}

	protected override Dictionary<string, IList<Token4>> BuildArguments(ParseContext context, Token4 value)
	{
		IList<Token4> list = ExpressionParser3.expr(value);
		// More than two tokens throws, and the error refers to the third token.
		if (list.Count > 2)
		{
			throw ErrorFactory.dwyk(list[2]);
		}
		// A single token fills both arguments: a value v gives first = v and second = v.
		if (list.Count == 1)
		{
			list.Add(list[0]);
		}
		return new Dictionary<string, IList<Token4>>
		{
			{
				StringTable5.Lookup(-844736535),
				new List<Token4> { list[0] }
			},
			{
				StringTable5.Lookup(-844736520),
				new List<Token4> { list[1] }
			}
		};
	}
}
