/*
 * Holds two required components, an optional component and an optional attribute set, and encodes
 * them as a DER sequence with the last two under context tags 0 and 1. The constructors reject a
 * null lead or trail component, and Wrap returns null for null, returns an existing instance as
 * is, and converts anything else through Asn1Collection.
 */
using System;

internal sealed partial class ResultPacket : WritableContent
{
	private readonly StreamHandle leadComponent;

	private readonly SignerInfo trailComponent;

	private readonly ByteBuffer4 optionalComponent;

	private readonly Asn1Collection attributes;

	public ResultPacket(StreamHandle leadComponent, SignerInfo trailComponent, ByteBuffer4 optionalComponent, Asn1Tag[] tags)
	{
		this.leadComponent = leadComponent ?? throw new ArgumentNullException(StringTable.Get(-301986958));
		this.trailComponent = trailComponent ?? throw new ArgumentNullException(StringTable.Get(-301986961));
		this.optionalComponent = optionalComponent;
		// FromArrayOrNull builds the attribute sequence from the tag array; the shorter overloads
		// pass null here.
		WritableContent[] items = tags;
		attributes = DerSequence.FromArrayOrNull(items);
	}

	public ResultPacket(StreamHandle leadComponent, SignerInfo trailComponent, ByteBuffer4 optionalComponent)
		: this(leadComponent, trailComponent, optionalComponent, (Asn1Tag[])null)
	{
	}

	public ResultPacket(StreamHandle leadComponent, SignerInfo trailComponent)
		: this(leadComponent, trailComponent, (ByteBuffer4)null, (Asn1Tag[])null)
	{
	}

	public static ResultPacket Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is ResultPacket result)
		{
			return result;
		}
		return new ResultPacket(Asn1Collection.FromObject(value));
	}

	public static ResultPacket WrapReader(CellRangeExpression expression, bool isExplicit)
	{
		return new ResultPacket(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static ResultPacket WrapStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new ResultPacket(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public StreamHandle GetLeadComponent()
	{
		return leadComponent;
	}

	public SignerInfo GetTrailComponent()
	{
		return trailComponent;
	}

	public ByteBuffer4 GetOptionalComponent()
	{
		return optionalComponent;
	}

	public override BinaryObject Open()
	{
		// Capacity 4 covers the two required elements plus the two tagged optional ones.
		Asn1Vector vector = new Asn1Vector(4);
		vector.Add(leadComponent, trailComponent);
		// AddOptionalTagged receives null for whichever optional part the caller did not supply.
		vector.AddOptionalTagged(true, 0, optionalComponent);
		vector.AddOptionalTagged(true, 1, attributes);
		return new DerSequence(vector);
	}
}
