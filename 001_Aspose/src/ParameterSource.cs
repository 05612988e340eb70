/*
 * Holds eight required BigInteger values named as elliptic-curve parameters and writes them out as
 * a DER sequence. The public constructor rejects a null in any of them. FromObject and the tagged
 * factories build instances from an Asn1Collection read from their input. Open encodes
 * Asn1Integer.axfl followed by the eight values as integers in the order A, B, P, Gx, Gy, N, H, S.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed partial class ParameterSource
	: WritableContent
{
	private readonly BigInteger curveA;
	private readonly BigInteger curveB;
	private readonly BigInteger curveP;
	private readonly BigInteger curveGx;
	private readonly BigInteger curveGy;
	private readonly BigInteger curveN;
	private readonly BigInteger curveH;
	private readonly BigInteger curveS;

	public ParameterSource(BigInteger curveA, BigInteger curveB, BigInteger curveP, BigInteger curveGx,
		BigInteger curveGy, BigInteger curveN, BigInteger curveH, BigInteger curveS)
	{
		// Checks run in argument order, so the first null argument decides which exception message
		// is raised.
		this.curveA = curveA ?? throw new ArgumentNullException(StringTable.xjd(-301965474));
		this.curveB = curveB ?? throw new ArgumentNullException(StringTable.xjd(-301965493));
		this.curveP = curveP ?? throw new ArgumentNullException(StringTable.xjd(-301965504));
		this.curveGx = curveGx ?? throw new ArgumentNullException(StringTable.xjd(-301966147));
		this.curveGy = curveGy ?? throw new ArgumentNullException(StringTable.xjd(-301966166));
		this.curveN = curveN ?? throw new ArgumentNullException(StringTable.xjd(-301966169));
		this.curveH = curveH ?? throw new ArgumentNullException(StringTable.xjd(-301966180));
		this.curveS = curveS ?? throw new ArgumentNullException(StringTable.xjd(-301966199));
	}

	/// <summary>
	/// Null gives null and an existing instance is returned unchanged; anything else is read as an
	/// Asn1Collection and passed to the constructor that takes one.
	/// </summary>
	public static ParameterSource FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}

		ParameterSource source = obj as ParameterSource;
		if (source != null)
		{
			return source;
		}

		return new ParameterSource(Asn1Collection.FromObject(obj));
	}

	public static ParameterSource FromTagged(CellRangeExpression obj, bool explicitly)
	{
		return new ParameterSource(Asn1Collection.FromStream(obj, explicitly));
	}

	/// <summary>
	/// Differs from FromTagged only in reading the collection with FromStreamOptional.
	/// </summary>
	public static ParameterSource FromTaggedImplicit(CellRangeExpression obj, bool explicitly)
	{
		return new ParameterSource(Asn1Collection.FromStreamOptional(obj, explicitly));
	}

	public BigInteger GetCurveA()
	{
		return curveA;
	}

	public BigInteger GetCurveB()
	{
		return curveB;
	}

	public BigInteger GetCurveP()
	{
		return curveP;
	}

	public BigInteger GetCurveGx()
	{
		return curveGx;
	}

	public BigInteger GetCurveGy()
	{
		return curveGy;
	}

	public BigInteger GetCurveN()
	{
		return curveN;
	}

	public BigInteger GetCurveH()
	{
		return curveH;
	}

	public BigInteger GetCurveS()
	{
		return curveS;
	}

	public override BinaryObject Open()
	{
		// The element order here is the encoded order, so reordering these entries changes the
		// output.
		return new DerSequence(new WritableContent[]
		{
			Asn1Integer.axfl,
			new Asn1Integer(curveA),
			new Asn1Integer(curveB),
			new Asn1Integer(curveP),
			new Asn1Integer(curveGx),
			new Asn1Integer(curveGy),
			new Asn1Integer(curveN),
			new Asn1Integer(curveH),
			new Asn1Integer(curveS)
		});
	}
}
