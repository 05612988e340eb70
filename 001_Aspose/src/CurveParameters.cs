/*
 * Holds a fixed set of public big-integer pairs, built once in the static constructor from hex
 * strings that come from StringTable. Each pair joins a value string with a second tag string, and
 * several pairs reuse the same tag id. Within the static constructor, each string field is
 * assigned before the CreatePair call that reads it. Static readonly fields start out null, so
 * reordering these lines would pass null into the hex decoder.
 */
using Org.BouncyCastle.Math;

internal sealed class CurveParameters
{
	private static readonly string primeHex;

	private static readonly string primeTagHex;

	public static readonly BigIntegerPair prime;

	private static readonly string curveAHex;

	private static readonly string curveATagHex;

	public static readonly BigIntegerPair curveA;

	private static readonly string curveBHex;

	private static readonly string curveBTagHex;

	public static readonly BigIntegerPair curveB;

	private static readonly string generatorHex;

	private static readonly string generatorTagHex;

	public static readonly BigIntegerPair generator;

	private static readonly string orderHex;

	private static readonly string orderTagHex;

	public static readonly BigIntegerPair order;

	private static readonly string cofactorHex;

	private static readonly string cofactorTagHex;

	public static readonly BigIntegerPair cofactor;

	private static readonly string seedHex;

	private static readonly string seedTagHex;

	public static readonly BigIntegerPair seed;

	static CurveParameters()
	{
		primeHex = StringTable.Get(-301822335);
		primeTagHex = StringTable.Get(-301821958);
		prime = CreatePair(primeHex, primeTagHex);
		curveAHex = StringTable.Get(-301821967);
		// This uses the same tag id as prime and curveB; generator, order and cofactor share
		// another id, and seed has its own.
		curveATagHex = StringTable.Get(-301821958);
		curveA = CreatePair(curveAHex, curveATagHex);
		curveBHex = StringTable.Get(-301822870);
		curveBTagHex = StringTable.Get(-301821958);
		curveB = CreatePair(curveBHex, curveBTagHex);
		generatorHex = StringTable.Get(-301762597);
		generatorTagHex = StringTable.Get(-301825437);
		generator = CreatePair(generatorHex, generatorTagHex);
		orderHex = StringTable.Get(-301774116);
		orderTagHex = StringTable.Get(-301825437);
		order = CreatePair(orderHex, orderTagHex);
		cofactorHex = StringTable.Get(-301773099);
		cofactorTagHex = StringTable.Get(-301825437);
		cofactor = CreatePair(cofactorHex, cofactorTagHex);
		seedHex = StringTable.Get(-301776690);
		seedTagHex = StringTable.Get(-301319801);
		seed = CreatePair(seedHex, seedTagHex);
	}

	public CurveParameters()
	{
	}

	/// <summary>
	/// A sign of 1 makes the decoded bytes an unsigned big-endian magnitude, so a leading byte with
	/// its top bit set still gives a positive value.
	/// </summary>
	private static BigInteger FromHex(string hex)
	{
		return new BigInteger(1, ByteEncoder.DecodeHex(hex));
	}

	private static BigIntegerPair CreatePair(string first, string second)
	{
		return new BigIntegerPair(FromHex(first), FromHex(second));
	}
}
