/*
 * Try-pattern contract parsing a byte array into font information, optionally by name.
 */
#pragma warning disable 1591
internal interface IBinaryReader
{
	bool TryRead(byte[] data, out IFontInfo font);
	bool TryRead(byte[] data, string name, out IFontInfo font);
	bool TryReadBlock(byte[] data, out IFontInfo font);
}
