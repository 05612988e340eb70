/*
 * Builds a fixed set of PrimeGroupParameters2 objects once, during static initialization, from
 * encoded strings fetched with StringTable.xjd. Each group comes from CreateGroup, which turns its
 * string into a positive BigInteger p and pairs p with p.cjlj(1), the shared generator and a
 * length. Groups built without a length get 0. The Default fields alias existing groups, while the
 * Alt fields are built from their own strings in the same way.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DhGroups
{
	/// <summary>
	/// Static initializers run in textual order, so this must stay above every CreateGroup call;
	/// placed below them, the groups would be built with a null generator.
	/// </summary>
	private static readonly BigInteger generator = BigInteger.cjkd;

	/// <summary>
	/// Each string field sits just before the group built from it for the same reason: if Group1
	/// came first, group1Hex would still be null when CreateGroup ran.
	/// </summary>
	private static readonly string group1Hex = StringTable.xjd(-301763905);

	public static readonly PrimeGroupParameters2 Group1 = CreateGroup(group1Hex);

	private static readonly string group2Hex = StringTable.xjd(-301763984);

	public static readonly PrimeGroupParameters2 Group2 = CreateGroup(group2Hex);

	private static readonly string group200Hex = StringTable.xjd(-301763735);

	/// <summary>
	/// The length becomes the fourth argument of PrimeGroupParameters2; here it is 200, matching
	/// the name.
	/// </summary>
	private static readonly int group200Length = 200;

	public static readonly PrimeGroupParameters2 Group200 = CreateGroup(group200Hex, group200Length);

	private static readonly string group224Hex = StringTable.xjd(-301764126);

	/// <summary>
	/// Math.Max(225, 224) yields 225, so this group's length is 225, not 224.
	/// </summary>
	private static readonly int group224Length = Math.Max(225, 224);

	public static readonly PrimeGroupParameters2 Group224 = CreateGroup(group224Hex, group224Length);

	private static readonly string group256Hex = StringTable.xjd(-301762597);

	/// <summary>
	/// Math.Max(275, 256) yields 275; in the same way the 304 and 352 groups get 325 and 375.
	/// </summary>
	private static readonly int group256Length = Math.Max(275, 256);

	public static readonly PrimeGroupParameters2 Group256 = CreateGroup(group256Hex, group256Length);

	private static readonly string group304Hex = StringTable.xjd(-301774116);

	private static readonly int group304Length = Math.Max(325, 304);

	public static readonly PrimeGroupParameters2 Group304 = CreateGroup(group304Hex, group304Length);

	private static readonly string group352Hex = StringTable.xjd(-301773099);

	private static readonly int group352Length = Math.Max(375, 352);

	public static readonly PrimeGroupParameters2 Group352 = CreateGroup(group352Hex, group352Length);

	private static readonly string group400Hex = StringTable.xjd(-301776690);

	/// <summary>
	/// Both arguments are 400, so here the length equals the number in the name.
	/// </summary>
	private static readonly int group400Length = Math.Max(400, 400);

	public static readonly PrimeGroupParameters2 Group400 = CreateGroup(group400Hex, group400Length);

	/// <summary>
	/// These copy references, so DefaultGroupA and Group1 are the same object and no new parameters
	/// are built.
	/// </summary>
	public static readonly PrimeGroupParameters2 DefaultGroupA = Group1;

	public static readonly PrimeGroupParameters2 DefaultGroupB = Group2;

	/// <summary>
	/// C and D read A and B, which are declared above and therefore already set; C ends up as
	/// Group1 and D as Group2.
	/// </summary>
	public static readonly PrimeGroupParameters2 DefaultGroupC = DefaultGroupA;

	public static readonly PrimeGroupParameters2 DefaultGroupD = DefaultGroupB;

	private static readonly string altGroup224Hex = StringTable.xjd(-301770553);

	/// <summary>
	/// The Alt groups use the same lengths as their unprefixed counterparts (225, 275, 325, 375,
	/// 400), but each is built from its own string.
	/// </summary>
	private static readonly int altGroup224Length = Math.Max(225, 224);

	public static readonly PrimeGroupParameters2 AltGroup224 = CreateGroup(altGroup224Hex, altGroup224Length);

	private static readonly string altGroup256Hex = StringTable.xjd(-301769160);

	private static readonly int altGroup256Length = Math.Max(275, 256);

	public static readonly PrimeGroupParameters2 AltGroup256 = CreateGroup(altGroup256Hex, altGroup256Length);

	private static readonly string altGroup304Hex = StringTable.xjd(-301769423);

	private static readonly int altGroup304Length = Math.Max(325, 304);

	public static readonly PrimeGroupParameters2 AltGroup304 = CreateGroup(altGroup304Hex, altGroup304Length);

	private static readonly string altGroup352Hex = StringTable.xjd(-301772502);

	private static readonly int altGroup352Length = Math.Max(375, 352);

	public static readonly PrimeGroupParameters2 AltGroup352 = CreateGroup(altGroup352Hex, altGroup352Length);

	private static readonly string altGroup400Hex = StringTable.xjd(-301815005);

	private static readonly int altGroup400Length = Math.Max(400, 400);

	public static readonly PrimeGroupParameters2 AltGroup400 = CreateGroup(altGroup400Hex, altGroup400Length);

	public DhGroups()
	{
	}

	/// <summary>
	/// Decodes the string with ByteEncoder.aung and builds the BigInteger with sign 1, so the bytes
	/// are read as a non-negative magnitude even when the first byte's high bit is set.
	/// </summary>
	private static BigInteger ParseHex(string hex)
	{
		return new BigInteger(1, ByteEncoder.aung(hex));
	}

	/// <summary>
	/// Overload for groups with no explicit length; it forwards 0 as the length.
	/// </summary>
	private static PrimeGroupParameters2 CreateGroup(string hex)
	{
		return CreateGroup(hex, 0);
	}

	private static PrimeGroupParameters2 CreateGroup(string hex, int length)
	{
		BigInteger bigInteger = ParseHex(hex);
		// Every group shares the one generator instance; the second argument is derived from the
		// parsed value through cjlj(1).
		return new PrimeGroupParameters2(bigInteger, bigInteger.cjlj(1), generator, length);
	}
}
