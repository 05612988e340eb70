/// <summary>
/// RC4_40 is 0, so a default value selects the 40-bit key.
/// </summary>
internal enum EncryptionKind
{
	/// <summary>RC4 40 bit.</summary>
	RC4_40,
	/// <summary>RC4 128 bit.</summary>
	RC4_128
}
