/*
 * Holds one alternative of a choice (an AlgorithmParams, an ElementCollection3 or an OptionalData)
 * together with a tag that decides how Open encodes it. With tag 1, all three fields go into one
 * sequence under context tags 0, 1 and 2. With any other tag, a single explicitly tagged object is
 * written: tag 1 for the collection and tag 0 otherwise.
 */
using System;

internal sealed class RefChoice : WritableContent
{
	#region Fields

	private readonly AlgorithmParams _derOctetString;

	private readonly ElementCollection3 _derSequence;

	private readonly OptionalData _derNull;

	private readonly int _choiceTag;

	#endregion

	#region Factories

	public RefChoice(CellRangeExpression o)
	{
		// A parsed expression picks the alternative by column: 0 gives the AlgorithmParams, 1 the
		// collection, and anything else throws. The tag is set to 0.
		if (o.MatchesColumn(0))
		{
			_derOctetString = AlgorithmParams.FromRestrictedCertificate(o, true);
		}
		else if (o.MatchesColumn(1))
		{
			_derSequence = ElementCollection3.FromSourceStrict(o, true);
		}
		else
		{
			throw new ArgumentException(StringTable.GetString(-301731501));
		}
		_choiceTag = 0;
	}

	public RefChoice(AlgorithmParams encoded)
		: this(encoded, 1)
	{
	}

	public RefChoice(AlgorithmParams encoded, int choiceTag)
	{
		_derOctetString = encoded;
		_choiceTag = choiceTag;
	}

	public RefChoice(ElementCollection3 ellipticCurve)
		: this(ellipticCurve, 1)
	{
	}

	public RefChoice(ElementCollection3 ellipticCurve, int choiceTag)
	{
		_derSequence = ellipticCurve;
		_choiceTag = choiceTag;
	}

	public RefChoice(OptionalData derNull)
	{
		_derNull = derNull;
		_choiceTag = 1;
	}

	public static RefChoice FromObject(object obj)
	{
		// Null maps to null, and an existing instance is returned as it is. Any other object is
		// wrapped through Asn1Collection.
		if (obj == null)
		{
			return null;
		}
		RefChoice x = obj as RefChoice;
		if (x != null)
		{
			return x;
		}
		CellRangeExpression m = obj as CellRangeExpression;
		if (m != null)
		{
			return new RefChoice(m);
		}
		return new RefChoice(Asn1Collection.FromObject(obj));
	}

	public static RefChoice ParseImplicit(CellRangeExpression obj, bool isExplicit)
	{
		return new RefChoice(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static RefChoice ParseExplicit(CellRangeExpression obj, bool isExplicit)
	{
		return new RefChoice(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	#endregion

	#region Getters

	public int GetTag()
	{
		return _choiceTag;
	}

	public AlgorithmParams GetBdl()
	{
		return _derOctetString;
	}

	public ElementCollection3 GetKdh()
	{
		return _derSequence;
	}

	public OptionalData GetFgv()
	{
		return _derNull;
	}

	#endregion

	#region Asn1Encodable Members

	public override BinaryObject Open()
	{
		if (_choiceTag == 1)
		{
			Asn1Vector v = new Asn1Vector(3);
			v.Add(false, 0, _derOctetString);
			v.Add(false, 1, _derSequence);
			v.Add(false, 2, _derNull);
			return new DerSequence(v);
		}

		// With a tag other than 1, the collection is written when it is set; otherwise the
		// AlgorithmParams field is written under tag 0.
		if (_derSequence != null)
		{
			return new TaggedObject(true, 1, _derSequence);
		}

		return new TaggedObject(true, 0, _derOctetString);
	}

	#endregion
}
