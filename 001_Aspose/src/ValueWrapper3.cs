/*
 * Wraps a Chain as writable content and returns it from Open. The factories convert objects,
 * vectors, pairs or range expressions into a chain, and they return an existing wrapper instead of
 * nesting it. FromObject returns null for null input, while FromBase throws on null and returns
 * null when no chain results.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueWrapper3 : WritableContent
{
	private readonly Chain inner;

	private ValueWrapper3(Chain chain)
	{
		inner = chain;
	}

	public ValueWrapper3(Asn1Vector vector)
	{
		inner = Converter2.bywz(vector);
	}

	public ValueWrapper3(IReadOnlyCollection<ConnectorPair> pairs)
	{
		inner = Converter2.bywz(pairs);
	}

	public static ValueWrapper3 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is ValueWrapper3 result)
		{
			return result;
		}
		return new ValueWrapper3(Chain.bboa(obj));
	}

	public static ValueWrapper3 FromSource(CellRangeExpression source, bool explicitly)
	{
		return new ValueWrapper3(Chain.bboa(source, explicitly));
	}

	public static ValueWrapper3 FromSourceStrict(CellRangeExpression source, bool explicitly)
	{
		return new ValueWrapper3(Chain.bbob(source, explicitly));
	}

	public static ValueWrapper3 FromBase(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301987339));
		}
		if (content is ValueWrapper3 result)
		{
			return result;
		}
		Chain chain = Chain.bboa(content);
		if (chain != null)
		{
			return new ValueWrapper3(chain);
		}
		return null;
	}

	public Chain GetInner()
	{
		return inner;
	}

	/// <summary>
	/// Returns the stored chain instance itself.
	/// </summary>
	public override BinaryObject Open()
	{
		return inner;
	}
}
