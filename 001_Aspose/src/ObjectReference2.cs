/*
 * Pairs an integer id with a required BodyBlock and encodes both as a DER sequence, id first.
 */
using System;

internal sealed partial class ObjectReference2 : WritableContent
{
	private readonly Asn1Integer id;

	private readonly BodyBlock body;

	public ObjectReference2(int id, BodyBlock body)
	{
		this.id = Asn1Integer.axft(id);
		this.body = body ?? throw new ArgumentNullException(StringTable.xjd(-301969861));
	}

	/// <summary>
	/// Returns null for null and the same instance for an ObjectReference2; other values are
	/// converted through Asn1Collection.FromObject and then wrapped.
	/// </summary>
	public static ObjectReference2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		ObjectReference2 reference = value as ObjectReference2;
		if (reference != null)
		{
			return reference;
		}
		return new ObjectReference2(Asn1Collection.FromObject(value));
	}

	public static ObjectReference2 FromReference(CellRangeExpression expression, bool explicitly)
	{
		return new ObjectReference2(Asn1Collection.FromStream(expression, explicitly));
	}

	/// <summary>
	/// Differs from FromReference only in using FromStreamOptional instead of FromStream.
	/// </summary>
	public static ObjectReference2 FromRaw(CellRangeExpression expression, bool explicitly)
	{
		return new ObjectReference2(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public int GetId()
	{
		return id.axfx();
	}

	public BodyBlock GetTarget()
	{
		return body;
	}

	public override BinaryObject Open()
	{
		return new DerSequence(id, body);
	}
}
