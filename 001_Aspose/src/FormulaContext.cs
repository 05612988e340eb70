/*
 * Holds a three-part ASN.1 structure made of an identifier and a FunctionWrapper, both required,
 * plus an optional BodyBlock. Static factories parse it from objects or tagged sources, and Open
 * encodes it back.
 */
using System;

internal sealed partial class FormulaContext : WritableContent
{
	private ObjectIdentifier publicKey;

	private FunctionWrapper cms;

	private BodyBlock timestampToken;

	public FormulaContext(ObjectIdentifier publicKey, FunctionWrapper cms, BodyBlock timestampToken)
	{
		this.publicKey = publicKey ?? throw new ArgumentNullException(StringTable.GetString(-301986602));
		this.cms = cms ?? throw new ArgumentNullException(StringTable.GetString(-301986621));
		this.timestampToken = timestampToken;
	}

	public static FormulaContext FromObject(object A_0)
	{
		// Null maps to null and an existing instance is returned unchanged; any other object is
		// parsed as an ASN.1 collection.
		if (A_0 == null)
		{
			return null;
		}
		if (A_0 is FormulaContext result)
		{
			return result;
		}
		return new FormulaContext(Asn1Collection.FromObject(A_0));
	}

	public static FormulaContext FromSource(CellRangeExpression A_0, bool A_1)
	{
		return new FormulaContext(Asn1Collection.FromStream(A_0, A_1));
	}

	public static FormulaContext FromSourceReversed(CellRangeExpression A_0, bool A_1)
	{
		return new FormulaContext(Asn1Collection.FromStreamOptional(A_0, A_1));
	}

	public ObjectIdentifier GetFirst()
	{
		return publicKey;
	}

	public FunctionWrapper GetSecond()
	{
		return cms;
	}

	public BodyBlock GetThird()
	{
		return timestampToken;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.Add(publicKey, cms);
		// The optional third element is written with implicit context tag 0 and is left out of the
		// encoding entirely when it is null.
		if (timestampToken != null)
		{
			vector.Add(new ExpressionFactory(explicitly: false, 0, timestampToken));
		}
		return new CompositeComponent(vector);
	}
}
