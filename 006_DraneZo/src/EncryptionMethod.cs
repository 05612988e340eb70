/// <summary>
/// Two-member enumeration whose zero, and thus default, value is RC4_40.
/// </summary>
internal enum EncryptionMethod
{
	RC4_40 = 0,
	RC4_128 = 1,
}
