/*
 * Holds a function, an optional body and a required body, and turns them into a three-slot DER
 * sequence in Open. The From methods return an existing node unchanged or wrap a parsed
 * collection, and FromObject passes null through as null.
 */
using System;
using Aspose.Cells;

internal sealed partial class TripleFieldNode : WritableContent
{
	private readonly FunctionWrapper function;

	private readonly BodyBlock optionalBody;

	private readonly BodyBlock body;

	public TripleFieldNode(FunctionWrapper function, BodyBlock body)
		: this(function, null, body)
	{
	}

	public TripleFieldNode(FunctionWrapper function, BodyBlock optionalBody, BodyBlock body)
	{
		// The function and the body are required; the optional body may be null.
		this.function = function ?? throw new ArgumentNullException(StringTable.xjd(-301986661));
		this.optionalBody = optionalBody;
		this.body = body ?? throw new ArgumentNullException(StringTable.xjd(-301986672));
	}

	public static TripleFieldNode FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		if (source is TripleFieldNode result)
		{
			return result;
		}
		return new TripleFieldNode(Asn1Collection.FromObject(source));
	}

	public static TripleFieldNode FromSource(CellRangeExpression source, bool explicitly)
	{
		return new TripleFieldNode(Asn1Collection.FromStream(source, explicitly));
	}

	public static TripleFieldNode FromAlternateSource(CellRangeExpression source, bool explicitly)
	{
		return new TripleFieldNode(Asn1Collection.FromStreamOptional(source, explicitly));
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(function);
		// The optional body goes in with the value 0 and the body with 2, through different add
		// calls.
		vector.aguv(true, 0, optionalBody);
		vector.agux(true, 2, body);
		return new DerSequence(vector);
	}
}
