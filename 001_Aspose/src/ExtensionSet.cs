/*
 * Builds a Key through chained calls, where each With method stores one field and returns the same
 * builder, so calls may come in any order and the last call for a field wins. Build passes all ten
 * fields to the Key constructor; fields that were never set are passed at their defaults. Build
 * does not reset the builder, so it can be built again and the new Key shares the same field
 * objects.
 */
using System;

internal sealed class ExtensionSet
{
	private Asn1Integer id;

	private Asn1Integer key;

	private FunctionWrapper mode;

	private ConfigDefaults scope;

	private BinaryOperandPair period;

	private ConfigDefaults rangeScope;

	private ValueWrapper columnFilter;

	private ByteBuffer4 format;

	private ByteBuffer4 row;

	private OrderedKeyMap options;

	public ExtensionSet()
	{
	}

	public ExtensionSet WithId(int value)
	{
		// Wraps the int through Asn1Integer.axft before storing it.
		id = Asn1Integer.axft(value);
		return this;
	}

	public ExtensionSet WithKey(Asn1Integer value)
	{
		key = value;
		return this;
	}

	public ExtensionSet WithMode(FunctionWrapper value)
	{
		mode = value;
		return this;
	}

	public ExtensionSet WithScope(ConfigDefaults value)
	{
		scope = value;
		return this;
	}

	public ExtensionSet WithPeriod(BinaryOperandPair value)
	{
		period = value;
		return this;
	}

	/// <summary>
	/// Replaces any value set by WithPeriod; a missing start or end becomes a null Asn1Time in the
	/// pair.
	/// </summary>
	public ExtensionSet WithDateRange(DateTime? start, DateTime? end)
	{
		return WithPeriod(new BinaryOperandPair(ToTime(start), ToTime(end)));
	}

	public ExtensionSet WithRangeScope(ConfigDefaults value)
	{
		rangeScope = value;
		return this;
	}

	public ExtensionSet WithColumnFilter(ValueWrapper value)
	{
		return WithColumnFilter2(value);
	}

	public ExtensionSet WithColumnFilter2(ValueWrapper value)
	{
		columnFilter = value;
		return this;
	}

	public ExtensionSet WithFormat(ByteBuffer4 value)
	{
		format = value;
		return this;
	}

	public ExtensionSet WithRow(ByteBuffer4 value)
	{
		row = value;
		return this;
	}

	public ExtensionSet WithOptions(OrderedKeyMap value)
	{
		options = value;
		return this;
	}

	public Key Build()
	{
		return new Key(id, key, mode, scope, period, rangeScope, columnFilter, format, row, options);
	}

	private static Asn1Time ToTime(DateTime? value)
	{
		if (value.HasValue)
		{
			return new Asn1Time(value.Value);
		}
		return null;
	}
}
