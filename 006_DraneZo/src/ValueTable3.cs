/*
 * Static table of IntOrText entries, each pairing an integer code with a text obtained from
 * StringDecoder2 by a numeric key. The fields are initialized once, in declaration order, when the
 * class is first used, so each GetString call runs once. The codes fall into groups: 11 to 16, 100
 * to 104, 50 and 51, 200 to 206, 211 and 212, 221 to 223, 300 to 307, 311 and 312, 320 to 323, and
 * 501. Codes 201, 223 and 323 each appear twice with different string keys, so the number alone
 * does not identify a single entry.
 */
using System.Diagnostics.CodeAnalysis;
internal static class ValueTable3
{
	/// <summary>
	/// Codes 11 through 16 run consecutively, and their string keys come from one nearby key range.
	/// </summary>
	public static readonly IntOrText Entry11 = new IntOrText(11, StringDecoder2.GetString(1580449968));

	public static readonly IntOrText Entry12 = new IntOrText(12, StringDecoder2.GetString(1580450650));

	public static readonly IntOrText Entry13 = new IntOrText(13, StringDecoder2.GetString(1580450682));

	public static readonly IntOrText Entry14 = new IntOrText(14, StringDecoder2.GetString(1580450585));

	public static readonly IntOrText Entry15 = new IntOrText(15, StringDecoder2.GetString(1580450609));

	public static readonly IntOrText Entry16 = new IntOrText(16, StringDecoder2.GetString(1580450768));

	/// <summary>
	/// Codes 100 through 104 form the next consecutive run.
	/// </summary>
	public static readonly IntOrText Entry100 = new IntOrText(100, StringDecoder2.GetString(1580450700));

	public static readonly IntOrText Entry101 = new IntOrText(101, StringDecoder2.GetString(1580450707));

	public static readonly IntOrText Entry102 = new IntOrText(102, StringDecoder2.GetString(1580450738));

	public static readonly IntOrText Entry103 = new IntOrText(103, StringDecoder2.GetString(1580450391));

	public static readonly IntOrText Entry104 = new IntOrText(104, StringDecoder2.GetString(1580450417));

	/// <summary>
	/// Code 201 also appears later as Entry201B with another string key. The A and B suffixes only
	/// separate the two fields.
	/// </summary>
	public static readonly IntOrText Entry201A = new IntOrText(201, StringDecoder2.GetString(1580450320));

	/// <summary>
	/// Codes 50 and 51 are declared between the two 201 entries, so field order does not follow
	/// numeric order.
	/// </summary>
	public static readonly IntOrText Entry50 = new IntOrText(50, StringDecoder2.GetString(1580450357));

	public static readonly IntOrText Entry51 = new IntOrText(51, StringDecoder2.GetString(1580450522));

	/// <summary>
	/// Codes 200 through 206 form a consecutive run that includes Entry201B.
	/// </summary>
	public static readonly IntOrText Entry200 = new IntOrText(200, StringDecoder2.GetString(1580450553));

	public static readonly IntOrText Entry201B = new IntOrText(201, StringDecoder2.GetString(1580450432));

	public static readonly IntOrText Entry202 = new IntOrText(202, StringDecoder2.GetString(1580450479));

	public static readonly IntOrText Entry203 = new IntOrText(203, StringDecoder2.GetString(1580450487));

	public static readonly IntOrText Entry204 = new IntOrText(204, StringDecoder2.GetString(1580453186));

	public static readonly IntOrText Entry205 = new IntOrText(205, StringDecoder2.GetString(1580453230));

	public static readonly IntOrText Entry206 = new IntOrText(206, StringDecoder2.GetString(1580453243));

	/// <summary>
	/// Codes 211 and 212 skip 207 through 210.
	/// </summary>
	public static readonly IntOrText Entry211 = new IntOrText(211, StringDecoder2.GetString(1580453122));

	public static readonly IntOrText Entry212 = new IntOrText(212, StringDecoder2.GetString(1580453160));

	/// <summary>
	/// Codes 221 through 223 end with two entries for 223 that have different string keys.
	/// </summary>
	public static readonly IntOrText Entry221 = new IntOrText(221, StringDecoder2.GetString(1580453172));

	public static readonly IntOrText Entry222 = new IntOrText(222, StringDecoder2.GetString(1580453329));

	public static readonly IntOrText Entry223A = new IntOrText(223, StringDecoder2.GetString(1580453360));

	public static readonly IntOrText Entry223B = new IntOrText(223, StringDecoder2.GetString(1580453293));

	/// <summary>
	/// Codes 300 through 307 form a consecutive run.
	/// </summary>
	public static readonly IntOrText Entry300 = new IntOrText(300, StringDecoder2.GetString(1580452934));

	public static readonly IntOrText Entry301 = new IntOrText(301, StringDecoder2.GetString(1580452970));

	public static readonly IntOrText Entry302 = new IntOrText(302, StringDecoder2.GetString(1580452978));

	public static readonly IntOrText Entry303 = new IntOrText(303, StringDecoder2.GetString(1580452888));

	public static readonly IntOrText Entry304 = new IntOrText(304, StringDecoder2.GetString(1580452896));

	public static readonly IntOrText Entry305 = new IntOrText(305, StringDecoder2.GetString(1580453065));

	public static readonly IntOrText Entry306 = new IntOrText(306, StringDecoder2.GetString(1580453079));

	public static readonly IntOrText Entry307 = new IntOrText(307, StringDecoder2.GetString(1580453116));

	/// <summary>
	/// Codes 311 and 312 skip 308 through 310.
	/// </summary>
	public static readonly IntOrText Entry311 = new IntOrText(311, StringDecoder2.GetString(1580453022));

	public static readonly IntOrText Entry312 = new IntOrText(312, StringDecoder2.GetString(1580453025));

	/// <summary>
	/// Codes 320 through 323 end with two entries for 323 that have different string keys.
	/// </summary>
	public static readonly IntOrText Entry320 = new IntOrText(320, StringDecoder2.GetString(1580453710));

	public static readonly IntOrText Entry321 = new IntOrText(321, StringDecoder2.GetString(1580453722));

	public static readonly IntOrText Entry322 = new IntOrText(322, StringDecoder2.GetString(1580453744));

	public static readonly IntOrText Entry323A = new IntOrText(323, StringDecoder2.GetString(1580453676));

	public static readonly IntOrText Entry323B = new IntOrText(323, StringDecoder2.GetString(1580453834));

	/// <summary>
	/// Code 501 is the last and largest code in the table, and it stands alone.
	/// </summary>
	public static readonly IntOrText Entry501 = new IntOrText(501, StringDecoder2.GetString(1580453880));
}
