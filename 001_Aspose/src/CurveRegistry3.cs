/*
 * The static constructor fills two parallel arrays, Curves and Oids, from fixed tables. Index i
 * ties together an order, a cofactor, curve parameters, generator coordinates and the OID suffix
 * i. The tables are built once, before the class is first used, and LookupCurve only reads them,
 * scanning the ten entries in order.
 */
using Org.BouncyCastle.Math;

/// <summary>
/// Registry of named binary-field curves, looked up by object identifier.
/// </summary>
internal sealed class CurveRegistry3
{
	private static readonly BigInteger ZERO = BigInteger.cjkb;

	private static readonly BigInteger ONE = BigInteger.cjkc;

	private static readonly BigInteger TWO = BigInteger.cjkd;

	private static readonly BigInteger FOUR = BigInteger.cjkf;

	private static readonly EcDomain2[] Curves = new EcDomain2[10];

	private static readonly ObjectIdentifier[] Oids = new ObjectIdentifier[10];

	/// <summary>
	/// Each stored OID is this root extended by its entry index written as a string.
	/// </summary>
	private static readonly ObjectIdentifier RootOid = ResourceKeys.Key01.ausj(StringTable.xjd(-301377800));

	static CurveRegistry3()
	{
		BigInteger[] orders = new BigInteger[10]
		{
			new BigInteger(StringTable.xjd(-301733875), 16),
			new BigInteger(StringTable.xjd(-301733795), 16),
			new BigInteger(StringTable.xjd(-301733460), 16),
			new BigInteger(StringTable.xjd(-301733390), 16),
			new BigInteger(StringTable.xjd(-301733434), 16),
			new BigInteger(StringTable.xjd(-301733617), 16),
			new BigInteger(StringTable.xjd(-301733555), 16),
			new BigInteger(StringTable.xjd(-301732218), 16),
			new BigInteger(StringTable.xjd(-301732157), 16),
			new BigInteger(StringTable.xjd(-301732345), 16)
		};
		// Cofactors pair with orders by index: entries 2 and 6 use four and the rest use two.
		BigInteger[] cofactors = new BigInteger[10] { TWO, TWO, FOUR, TWO, TWO, TWO, FOUR, TWO, TWO, TWO };
		// Entries for degrees 167, 191, 257 and 367 pass one k value, and the others pass three.
		// The ONE or ZERO argument varies per curve, with ZERO only for degrees 173 and 257.
		BinaryFieldCurve[] curves = new BinaryFieldCurve[10]
		{
			new BinaryFieldCurve(163, 3, 6, 7, ONE, new BigInteger(StringTable.xjd(-301731918), 16), orders[0], cofactors[0]),
			new BinaryFieldCurve(167, 6, ONE, new BigInteger(StringTable.xjd(-301731966), 16), orders[1], cofactors[1]),
			new BinaryFieldCurve(173, 1, 2, 10, ZERO, new BigInteger(StringTable.xjd(-301731887), 16), orders[2], cofactors[2]),
			new BinaryFieldCurve(179, 1, 2, 4, ONE, new BigInteger(StringTable.xjd(-301732058), 16), orders[3], cofactors[3]),
			new BinaryFieldCurve(191, 9, ONE, new BigInteger(StringTable.xjd(-301731990), 16), orders[4], cofactors[4]),
			new BinaryFieldCurve(233, 1, 4, 9, ONE, new BigInteger(StringTable.xjd(-301732685), 16), orders[5], cofactors[5]),
			new BinaryFieldCurve(257, 12, ZERO, new BigInteger(StringTable.xjd(-301732623), 16), orders[6], cofactors[6]),
			new BinaryFieldCurve(307, 2, 4, 8, ONE, new BigInteger(StringTable.xjd(-301732823), 16), orders[7], cofactors[7]),
			new BinaryFieldCurve(367, 21, ONE, new BigInteger(StringTable.xjd(-301732771), 16), orders[8], cofactors[8]),
			new BinaryFieldCurve(431, 1, 3, 5, ONE, new BigInteger(StringTable.xjd(-301732366), 16), orders[9], cofactors[9])
		};
		// Each generator is created on the curve with the same index, so reordering either array
		// breaks the pairing with orders and OIDs.
		IPoint[] generators = new IPoint[10]
		{
			CreateGenerator((Curve)curves[0], new BigInteger(StringTable.xjd(-301732601), 16), new BigInteger(StringTable.xjd(-301732521), 16)),
			CreateGenerator((Curve)curves[1], new BigInteger(StringTable.xjd(-301735257), 16), new BigInteger(StringTable.xjd(-301735178), 16)),
			CreateGenerator((Curve)curves[2], new BigInteger(StringTable.xjd(-301735227), 16), new BigInteger(StringTable.xjd(-301735413), 16)),
			CreateGenerator((Curve)curves[3], new BigInteger(StringTable.xjd(-301735336), 16), new BigInteger(StringTable.xjd(-301734996), 16)),
			CreateGenerator((Curve)curves[4], new BigInteger(StringTable.xjd(-301734928), 16), new BigInteger(StringTable.xjd(-301735111), 16)),
			CreateGenerator((Curve)curves[5], new BigInteger(StringTable.xjd(-301735166), 16), new BigInteger(StringTable.xjd(-301735103), 16)),
			CreateGenerator((Curve)curves[6], new BigInteger(StringTable.xjd(-301735808), 16), new BigInteger(StringTable.xjd(-301735880), 16)),
			CreateGenerator((Curve)curves[7], new BigInteger(StringTable.xjd(-301735824), 16), new BigInteger(StringTable.xjd(-301735516), 16)),
			CreateGenerator((Curve)curves[8], new BigInteger(StringTable.xjd(-301735480), 16), new BigInteger(StringTable.xjd(-301735571), 16)),
			CreateGenerator((Curve)curves[9], new BigInteger(StringTable.xjd(-301734269), 16), new BigInteger(StringTable.xjd(-301734384), 16))
		};
		for (int i = 0; i < 10; i++)
		{
			Curves[i] = new EcDomain2((Curve)curves[i], generators[i], orders[i], cofactors[i]);
			// Entry 3, for example, answers to the root extended by "3".
			Oids[i] = RootOid.ausj(i.ToString() ?? string.Empty);
		}
	}

	public CurveRegistry3()
	{
	}

	/// <summary>
	/// The point goes through CreateRawPoint, so coordinate systems 5 and 6 convert y, and it is
	/// passed to BigIntegerUtil.ApplyWnafExtension before it is returned.
	/// </summary>
	private static IPoint CreateGenerator(Curve curve, BigInteger x, BigInteger y)
	{
		IPoint point = curve.CreateRawPoint(x, y);
		BigIntegerUtil.ApplyWnafExtension(point);
		return point;
	}

	/// <summary>
	/// oid must not be null because ausj is called on it. Returns null when the root check fails or
	/// when none of the ten stored OIDs matches.
	/// </summary>
	public static EcDomain2 LookupCurve(ObjectIdentifier oid)
	{
		if (oid.ausj(RootOid))
		{
			for (int i = 0; i < 10; i++)
			{
				if (Oids[i].IsSameAs((BinaryObject)oid))
				{
					return Curves[i];
				}
			}
		}
		return null;
	}
}
