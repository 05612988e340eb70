/*
 * Either parses raw bytes into ParsedData or transforms them into new bytes.
 */
#pragma warning disable CS1591
internal interface IBinaryTransformer
{
	ParsedData Parse(byte[] data);

	byte[] Transform(byte[] data);
}
#pragma warning restore CS1591
