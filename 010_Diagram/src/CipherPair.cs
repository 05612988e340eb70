/*
 * Holds two BlockCipher objects, one built from the key and one from the IV. Decrypt wraps the
 * input, transforms it with the decryptor then the encryptor, copies the result out and clears
 * both temporaries.
 */
using Aspose.Diagram;

internal sealed class CipherPair
{
	// FieldOfs
	internal BlockCipher encryptor;
	internal BlockCipher decryptor;

	// Constructors
	internal CipherPair(byte[] key, byte[] iv)
	{
		this.encryptor = new BlockCipher(key);
		this.decryptor = new BlockCipher(iv);
	}

	// Functions
	internal byte[] Decrypt(byte[] data)
	{
		BlockCipher input = new BlockCipher(data);
		BlockCipher output = input.Transform(this.decryptor, this.encryptor);
		byte[] data2 = output.ToByteArray();
		input.Clear();
		output.Clear();
		return data2;
	}
	
	internal BlockCipher GetEncryptor()
	{
		return encryptor;
	}
	
	internal BlockCipher GetDecryptor()
	{
		return decryptor;
	}
}
