/// <summary>
/// Base64 variant that swaps the last two alphabet symbols and the padding byte, then rebuilds
/// decoding.
/// </summary>
internal sealed class SymbolTable : Base64Codec
{
	public SymbolTable()
	{
		base64Alphabet[base64Alphabet.Length - 2] = 45;
		base64Alphabet[base64Alphabet.Length - 1] = 95;
		padByte = 46;
		InitDecodeTable();
	}
}
