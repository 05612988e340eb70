/*
 * Expands a shorthand style value into two dependent properties. One token fills both, two tokens
 * fill the first and the second in order, and more than two throw an error built from the third
 * token.
 */
using System.Collections.Generic;

internal sealed class PairTokenSplitter : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580658565);
	}

	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)237;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Standard2;
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580658603),
			StringDecoder2.GetString(1580658585)
		};
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		IList<IMeasurement> list = TokenSplitter.dlsn(value);
		if (list.Count > 2)
		{
			throw PropertyHandlerBase.CreateFromToken(list[2]);
		}
		// A single token is duplicated, so "x" yields x for both keys.
		if (list.Count == 1)
		{
			list.Add(list[0]);
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580658603),
				new List<IMeasurement>
				{
					list[0]
				}
			},
			{
				StringDecoder2.GetString(1580658585),
				new List<IMeasurement>
				{
					list[1]
				}
			}
		};
	}
}
