/*
 * Expands a value of one to four tokens into four single-item parameter lists under four keys,
 * repeating earlier tokens for missing slots in the usual four-sided shorthand pattern.
 * GetDependencyKeys returns the four keys in the order the map is filled.
 */
using System.Collections.Generic;

internal sealed class QuadTransform : DependencyResolver
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580725414);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.FourSided;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		IList<IMeasurement> list = TokenSplitter.dlsn(value);
		// More than four tokens is an error, reported with the fifth token's Int16 value.
		if (list.Count > 4)
		{
			throw PropertyHandlerBase.CreateShort(list[4].GetInt16());
		}
		// The list returned by dlsn is extended in place: "a b" becomes a b a b and "a b c"
		// becomes a b c b, while four tokens are left as they are.
		switch (list.Count)
		{
		default:
			break;
		// One token is repeated into all four slots.
		case 1:
			list.Add(list[0]);
			list.Add(list[0]);
			list.Add(list[0]);
			break;
		case 2:
			list.Add(list[0]);
			list.Add(list[1]);
			break;
		case 3:
			list.Add(list[1]);
			break;
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580692241),
				new List<IMeasurement> { list[0] }
			},
			{
				StringDecoder2.GetString(1580692327),
				new List<IMeasurement> { list[1] }
			},
			{
				StringDecoder2.GetString(1580691628),
				new List<IMeasurement> { list[2] }
			},
			{
				StringDecoder2.GetString(1580692319),
				new List<IMeasurement> { list[3] }
			}
		};
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580692241),
			StringDecoder2.GetString(1580692327),
			StringDecoder2.GetString(1580691628),
			StringDecoder2.GetString(1580692319)
		};
	}
}
