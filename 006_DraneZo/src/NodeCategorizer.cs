/*
 * Sorts the tokens of an expression into three named groups. The groups are keyed by the same
 * three strings that GetAliases returns. Each token's kind decides which groups receive it, and
 * tokens of kinds not listed go into none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class NodeCategorizer : ArgumentListBase
{
	[SpecialName]
	public override string Name()
	{
		return StringTable5.Lookup(-844704985);
	}

	[SpecialName]
	public override ValueKind3 Kind()
	{
		return ValueKind3.Category;
	}

	[SpecialName]
	public override bool IsHidden()
	{
		return false;
	}

	public override List<string> GetAliases()
	{
		List<string> list = new List<string>();
		list.Add(StringTable5.Lookup(-844737089));
		list.Add(StringTable5.Lookup(-844737118));
		list.Add(StringTable5.Lookup(-844737131));
		return list;
	}

	[SpecialName]
	public override List<string> GetDefaults()
	{
		return new List<string>();
	}

	protected override Dictionary<string, IList<Token4>> CategorizeNodes(ParseContext context, Token4 token)
	{
		short kind;
		List<Token4> thirdGroup = new List<Token4>();
		List<Token4> secondGroup = new List<Token4>();
		List<Token4> firstGroup = new List<Token4>();
		foreach (Token4 item in ExpressionParser3.expr(token))
		{
			kind = item.__n8122039cc8f56f8135d1af73();
			// Kinds 12 and 51 go to every group, kind 35 is sorted by its lowercased name, 27 and
			// 50 go only to the third group, and 13 to 23 and 66 go only to the first.
			switch (kind)
			{
			case 12:
			case 51:
				thirdGroup.Add(item);
				secondGroup.Add(item);
				firstGroup.Add(item);
				break;
			case 35:
			{
				string key = item.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
				// The eoci registry is checked before eoch, so a name found in both goes only to
				// the first group, and a name found in neither goes to the third.
				if (Registry6.roz.rpa.eoci.guzd(key) != null)
				{
					firstGroup.Add(item);
				}
				else if (Registry6.roz.rpa.eoch.guzd(key) != null)
				{
					secondGroup.Add(item);
				}
				else
				{
					thirdGroup.Add(item);
				}
				break;
			}
			case 27:
			case 50:
				thirdGroup.Add(item);
				break;
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 66:
				firstGroup.Add(item);
				break;
			}
		}
		return new Dictionary<string, IList<Token4>>
		{
			{
				StringTable5.Lookup(-844737131),
				thirdGroup
			},
			{
				StringTable5.Lookup(-844737118),
				secondGroup
			},
			{
				StringTable5.Lookup(-844737089),
				firstGroup
			}
		};
	}
}
