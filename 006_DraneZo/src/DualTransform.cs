/*
 * Splits one value into two parameter lists under two keys, copying a single token into both
 * slots. GetDependencyKeys returns the same two keys in the order BuildParameterMap fills them.
 */
using System.Collections.Generic;

internal sealed class DualTransform : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379254);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.TwoSided;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		List<IMeasurement> list = new List<IMeasurement>();
		List<IMeasurement> list2 = new List<IMeasurement>();
		IMeasurement[] array = System.Linq.Enumerable.ToArray(TokenSplitter.dlsn(value));
		// Zero tokens or more than two tokens are rejected with an exception built from the
		// value's label.
		if (array.Length == 0 || array.Length > 2)
		{
			throw PropertyHandlerBase.CreateIdent(value.GetLabel());
		}
		list.Add(array[0]);
		// One token fills both slots: for "a" each list holds a, while for "a b" the first list
		// gets a and the second gets b.
		if (array.Length == 2)
		{
			list2.Add(array[1]);
		}
		else if (array.Length == 1)
		{
			list2.Add(array[0]);
		}
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580379144),
				list
			},
			{
				StringDecoder2.GetString(1580719325),
				list2
			}
		};
	}

	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580379144),
			StringDecoder2.GetString(1580719325)
		};
	}
}
