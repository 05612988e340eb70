/*
 * Pairs an ObjectIdentifier with a WritableContent and writes them as a two-element DerSequence,
 * source first. The main constructor rejects null for either part. The string constructor uses
 * ArrowStyle.Solid as the source and wraps the text in a GroupInfo. The factories convert input
 * through Asn1Collection before wrapping it.
 */
using System;

#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed partial class CompositeOperand : WritableContent
{
	private readonly ObjectIdentifier source;

	private readonly WritableContent fallback;

	public CompositeOperand(ObjectIdentifier source, WritableContent fallback)
	{
		this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301741376));
		this.fallback = fallback ?? throw new ArgumentNullException(StringTable.xjd(-301741507));
	}

	public CompositeOperand(string value)
	{
		source = ArrowStyle.Solid;
		fallback = new GroupInfo(value);
	}

	/// <summary>
	/// Returns null for null input and returns an existing CompositeOperand unchanged; any other
	/// value is converted by Asn1Collection.FromObject first.
	/// </summary>
	public static CompositeOperand FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is CompositeOperand result)
		{
			return result;
		}
		return new CompositeOperand(Asn1Collection.FromObject(value));
	}

	public static CompositeOperand FromInput(CellRangeExpression expression, bool explicitly)
	{
		return new CompositeOperand(Asn1Collection.FromStream(expression, explicitly));
	}

	public static CompositeOperand FromAlternate(CellRangeExpression expression, bool explicitly)
	{
		return new CompositeOperand(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public ObjectIdentifier GetSource()
	{
		return source;
	}

	public WritableContent GetFallback()
	{
		return fallback;
	}

	public override BinaryObject Open()
	{
		// Builds a new sequence on every call from the two stored parts, in fixed order.
		return new DerSequence(source, fallback);
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
