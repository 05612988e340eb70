/// <summary>
/// Named, switchable encryption contract that checks user and owner passwords separately and
/// exposes its value reader and CryptoAlgorithm. Encrypt and Decrypt each come in byte array,
/// string and Stream forms, and every form takes an IPage owner.
/// </summary>
internal interface IEncryptor
{
	string GetName();
	void SetName(string name);
	bool CheckUserPassword(string password);
	bool CheckOwnerPassword(string password);
	IValueReader2 GetReader();
	DraneZo.CryptoAlgorithm GetAlgorithm();
	bool IsEnabled();
	void SetEnabled(bool enabled);
	byte[] Encrypt(byte[] data, IPage owner);
	string Encrypt(string text, IPage owner);
	System.IO.Stream Encrypt(System.IO.Stream stream, IPage owner);
	byte[] Decrypt(byte[] data, IPage owner);
	string Decrypt(string text, IPage owner);
	System.IO.Stream Decrypt(System.IO.Stream stream, IPage owner);
}
