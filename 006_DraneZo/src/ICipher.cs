/// <summary>
/// Cipher contract whose encryption yields an AsnElement while decryption yields raw bytes, so the
/// two directions differ in type.
/// </summary>
internal interface ICipher
{
	AsnElement Encrypt(byte[] data);
	byte[] Decrypt(byte[] data);
}
