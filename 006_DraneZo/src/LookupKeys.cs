/*
 * Holds eight string keys, each decoded by StringDecoder2 when the class is first used. Callers
 * read them by field name rather than by their decoded text.
 */
#nullable enable

internal sealed class LookupKeys
{
	internal static string ResourceKeyOne = StringDecoder2.GetString(1579632593);

	internal static string ResourceKeyTwo = StringDecoder2.GetString(1579632611);

	internal static string ResourceKeyThree = StringDecoder2.GetString(1579632523);

	internal static string ResourceKeyFour = StringDecoder2.GetString(1579632542);

	internal static string ResourceKeyFive = StringDecoder2.GetString(1579632559);

	internal static string ResourceKeySix = StringDecoder2.GetString(1579632572);

	internal static string ResourceKeySeven = StringDecoder2.GetString(1579632206);

	internal static string ResourceKeyEight = StringDecoder2.GetString(1579632221);
}
