/// <summary>
/// Picks one of two RC4 variants; RC4_40 has value zero and is the default.
/// </summary>
internal enum EncryptionMethod
{
	RC4_40,
	RC4_128
}
