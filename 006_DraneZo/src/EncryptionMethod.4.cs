/// <summary>
/// Chooses RC4 encryption with either a 40-bit or a 128-bit key.
/// </summary>
internal enum EncryptionMethod
{
	Rc4Key40,
	Rc4Key128
}
