/*
 * Pairs a ByteBuffer4 reference with an Asn1Integer context and encodes them as a DER sequence in
 * that order. The static factories return an existing instance unchanged or build one from an
 * Asn1Collection.
 */
using System;

internal sealed partial class FormulaReference : WritableContent
{
	private readonly ByteBuffer4 reference;

	private readonly Asn1Integer context;

	/// <summary>
	/// Both parts are required; a null for either throws ArgumentNullException.
	/// </summary>
	public FormulaReference(ByteBuffer4 reference, Asn1Integer context)
	{
		this.reference = reference ?? throw new ArgumentNullException(StringTable.xjd(-301737633));
		this.context = context ?? throw new ArgumentNullException(StringTable.xjd(-301737644));
	}

	/// <summary>
	/// Unlike FromValue, a null input returns null here instead of throwing.
	/// </summary>
	public static FormulaReference FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		FormulaReference existing = value as FormulaReference;
		if (existing != null)
		{
			return existing;
		}
		return new FormulaReference(Asn1Collection.FromObject(value));
	}

	public static FormulaReference FromRaw(CellRangeExpression expression, bool explicitly)
	{
		return new FormulaReference(Asn1Collection.FromStream(expression, explicitly));
	}

	public static FormulaReference FromValue(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301737663));
		}
		FormulaReference existing = content as FormulaReference;
		if (existing != null)
		{
			return existing;
		}
		// When the content cannot be read as a collection, FromItem's null makes this method
		// return null rather than throw.
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new FormulaReference(collection);
		}
		return null;
	}

	public static FormulaReference FromReadOnlyRaw(CellRangeExpression expression, bool explicitly)
	{
		return new FormulaReference(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public ByteBuffer4 GetReference()
	{
		return reference;
	}

	public Asn1Integer GetContext()
	{
		return context;
	}

	public override BinaryObject Open()
	{
		// Order matters: the reference is written before the context.
		return new DerSequence((WritableContent)reference, (WritableContent)context);
	}
}
