/*
 * Pairs an object identifier with a body block and encodes them, identifier first, as a new DER
 * sequence on each Open call. The constructor rejects null for either part. FromObject returns
 * null for null and an existing pair unchanged, and otherwise converts through Asn1Collection, as
 * FromReference and FromRange do from a cell range expression.
 */
using System;

internal sealed partial class ReferencePair : WritableContent
{
	private readonly ObjectIdentifier source;

	private readonly BodyBlock target;

	public ReferencePair(ObjectIdentifier source, BodyBlock target)
	{
		this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301736237));
		this.target = target ?? throw new ArgumentNullException(StringTable.xjd(-301736248));
	}

	public static ReferencePair FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		ReferencePair referencePair = value as ReferencePair;
		if (referencePair != null)
		{
			return referencePair;
		}
		return new ReferencePair(Asn1Collection.FromObject(value));
	}

	public static ReferencePair FromReference(CellRangeExpression expression, bool isExplicit)
	{
		return new ReferencePair(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static ReferencePair FromRange(CellRangeExpression expression, bool isExplicit)
	{
		return new ReferencePair(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public ObjectIdentifier GetSource()
	{
		return source;
	}

	public BodyBlock GetTarget()
	{
		return target;
	}

	public override BinaryObject Open()
	{
		return new DerSequence(source, target);
	}
}
