/*
 * Turns one argument of one to four expressions into four named entries, one for each column that
 * GetColumnNames reports. Shorter lists are padded the way box-edge shorthand is. The type also
 * reports its kind and that it is not enabled.
 */
using System.Collections.Generic;

internal sealed class BoxEdgesArguments : ArgumentListBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844737118);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 GetKind()
	{
		return ValueKind3.BoxEdges;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEnabled()
	{
		return false;
	}

	public override List<string> GetColumnNames()
	{
		return new List<string>
		{
			StringTable5.Lookup(-844704197),
			StringTable5.Lookup(-844704243),
			StringTable5.Lookup(-844704186),
			StringTable5.Lookup(-844704139)
		};
	}

	protected override Dictionary<string, IList<Token4>> BuildParameterMap(ParseContext context, Token4 token)
	{
		// Padding appends to the parsed list itself. For example, [a, b, c] ends as [a, b, c, b].
		IList<Token4> list = ExpressionParser3.expr(token);
		switch (list.Count)
		{
		// One value fills all four slots.
		case 1:
			list.Add(list[0]);
			list.Add(list[0]);
			list.Add(list[0]);
			break;
		// Two values give [a, b, a, b].
		case 2:
			list.Add(list[0]);
			list.Add(list[1]);
			break;
		case 3:
			list.Add(list[1]);
			break;
		default:
			// A list of four passes unchanged, and any fifth value is reported as the unexpected
			// token.
			if (list.Count > 4)
			{
				throw ErrorFactory.UnexpectedToken(list[4]);
			}
			break;
		}
		// Keys use the same lookups in the same order as GetColumnNames, so slot i lands in column
		// i.
		return new Dictionary<string, IList<Token4>>
		{
			{
				StringTable5.Lookup(-844704197),
				new List<Token4>
				{
					list[0]
				}
			},
			{
				StringTable5.Lookup(-844704243),
				new List<Token4>
				{
					list[1]
				}
			},
			{
				StringTable5.Lookup(-844704186),
				new List<Token4>
				{
					list[2]
				}
			},
			{
				StringTable5.Lookup(-844704139),
				new List<Token4>
				{
					list[3]
				}
			}
		};
	}
}
