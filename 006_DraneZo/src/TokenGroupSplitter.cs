/*
 * Splits one style value into three dependent lists stored under decoded keys: trailing, leading
 * and marked values. A single token of type 35 with no Floor goes into all three lists when its
 * lowercased label matches a fixed string, and into none of them otherwise. Any other value is
 * split into tokens, which are sorted by their position and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TokenGroupSplitter : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379929);
	}

	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)155;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580377156),
			StringDecoder2.GetString(1580377192),
			StringDecoder2.GetString(1580377203)
		};
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		List<IMeasurement> trailingValues = new List<IMeasurement>();
		List<IMeasurement> leadingValues = new List<IMeasurement>();
		List<IMeasurement> markedValues = new List<IMeasurement>();
		if (value.Floor() == null && value.GetInt16() == 35)
		{
			if (value.GetLabel().ToLowerInvariant() == StringDecoder2.GetString(1580699529))
			{
				trailingValues.Add(value);
				leadingValues.Add(value);
				markedValues.Add(value);
			}
		}
		else
		{
			IMeasurement[] tokens = TokenSplitter.dlsn(value).ToArray<IMeasurement>();
			// head is every token before the first type-4 token, and tail is everything after it,
			// with the separator itself dropped; any later type-4 tokens stay in the tail.
			List<IMeasurement> head = tokens.TakeWhile((IMeasurement x) => x.GetInt16() != 4).ToList<IMeasurement>();
			List<IMeasurement> tail = new List<IMeasurement>();
			if (head.Count<IMeasurement>() < tokens.Length)
			{
				tail = tokens.Skip(head.Count<IMeasurement>() + 1).ToList<IMeasurement>();
			}
			// Type-36 tokens go to the marked list from either side, and the others go to leading
			// or trailing by side, so [A, B(36), sep(4), C] gives leading [A], marked [B] and
			// trailing [C].
			foreach (IMeasurement token in head)
			{
				if (token.GetInt16() == 36)
				{
					markedValues.Add(token);
				}
				else
				{
					leadingValues.Add(token);
				}
			}
			foreach (IMeasurement token2 in tail)
			{
				if (token2.GetInt16() == 36)
				{
					markedValues.Add(token2);
				}
				else
				{
					trailingValues.Add(token2);
				}
			}
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580377156),
				trailingValues
			},
			{
				StringDecoder2.GetString(1580377192),
				leadingValues
			},
			{
				StringDecoder2.GetString(1580377203),
				markedValues
			}
		};
	}
}
