/*
 * Builds a chain of five symmetric cipher layers from a password and salt, and gives subclasses
 * little-endian integer helpers. Each layer's key and IV are requested in turn from one
 * KeyDerivation, key then IV per layer, so the layer order and the key and IV sizes decide which
 * derived bytes each layer gets. ApplyCipherLayers passes data through every layer with
 * alternating directions, and runs them in reverse with the opposite directions to undo that.
 */
using System.Security.Cryptography;

internal abstract class CipherChain
{
	private readonly SymmetricAlgorithm[] layers;

	public CipherChain(byte[] password, byte[] salt)
	{
		KeyDerivation derivation = new KeyDerivation(password, salt, 1);
		SymmetricAlgorithm[] array = new SymmetricAlgorithm[5];
		for (int i = 0; i < 5; i++)
		{
			Settings settings = new Settings(new SymmetricAlgorithm[] { new BlockCipherAlgorithm() });
			// KeySize and the IV size are divided by 8 to request bytes, so both are taken as bit
			// counts.
			settings.Key = derivation.GetBytes(settings.KeySize / 8);
			settings.IV = derivation.GetBytes(settings.GetIvSize() / 8);
			array[i] = settings;
		}
		layers = array;
	}

	protected static int RoundUpTo4(int value)
	{
		// Rounds up to a multiple of 4, e.g. 5 gives (8 / 4) * 4 = 8, and 8 stays 8.
		return (value + 3) / 4 * 4;
	}

	public static int PaddedSize(int value)
	{
		// Adds 4 before rounding, e.g. 5 gives RoundUpTo4(9) = 12.
		return RoundUpTo4(value + 4);
	}

	protected static byte[] EncodeInt64(long value)
	{
		byte[] array = new byte[8];
		WriteInt64(value, array, 0);
		return array;
	}

	protected static void WriteInt64(long value, byte[] buffer, int offset)
	{
		// Little-endian: the lowest byte goes first, the same order ReadInt32 and WriteInt32 use.
		buffer[offset] = (byte)value;
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 3] = (byte)(value >> 24);
		buffer[offset + 4] = (byte)(value >> 32);
		buffer[offset + 5] = (byte)(value >> 40);
		buffer[offset + 6] = (byte)(value >> 48);
		buffer[offset + 7] = (byte)(value >> 56);
	}

	protected static int ReadInt32(byte[] buffer, int offset)
	{
		return buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24);
	}

	protected static void WriteInt32(int value, byte[] buffer, int offset)
	{
		buffer[offset] = (byte)value;
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 3] = (byte)(value >> 24);
	}

	protected byte[] ApplyCipherLayers(byte[] data, bool encrypt)
	{
		int index;
		// The forward pass runs layers 0 to 4 as encrypt, decrypt, encrypt, decrypt, encrypt,
		// because the flag flips after each layer; the inner test is repeated since encrypt
		// changes inside the loop.
		if (encrypt)
		{
			SymmetricAlgorithm[] array = layers;
			foreach (SymmetricAlgorithm symmetricAlgorithm in array)
			{
				if (encrypt)
				{
					ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateEncryptor();
					try
					{
						// TransformFinalBlock handles the whole buffer in one call, so each
						// layer's complete output, including any padding it adds, becomes the next
						// layer's input.
						data = cryptoTransform.TransformFinalBlock(data, 0, data.Length);
					}
					finally
					{
						if (cryptoTransform != null)
						{
							cryptoTransform.Dispose();
						}
					}
				}
				else
				{
					ICryptoTransform cryptoTransform2 = symmetricAlgorithm.CreateDecryptor();
					try
					{
						data = cryptoTransform2.TransformFinalBlock(data, 0, data.Length);
					}
					finally
					{
						if (cryptoTransform2 != null)
						{
							cryptoTransform2.Dispose();
						}
					}
				}
				encrypt = !encrypt;
			}
		}
		else
		{
			// The reverse pass starts at layer 4 with decryption: 4 decrypt, 3 encrypt, 2 decrypt,
			// 1 encrypt, 0 decrypt, which undoes the forward pass step by step. The start index 4
			// relies on exactly five layers.
			index = 4;
			while (index >= 0)
			{
				SymmetricAlgorithm symmetricAlgorithm2 = layers[index];
				if (encrypt)
				{
					ICryptoTransform cryptoTransform3 = symmetricAlgorithm2.CreateEncryptor();
					try
					{
						data = cryptoTransform3.TransformFinalBlock(data, 0, data.Length);
					}
					finally
					{
						if (cryptoTransform3 != null)
						{
							cryptoTransform3.Dispose();
						}
					}
				}
				else
				{
					ICryptoTransform cryptoTransform4 = symmetricAlgorithm2.CreateDecryptor();
					try
					{
						data = cryptoTransform4.TransformFinalBlock(data, 0, data.Length);
					}
					finally
					{
						if (cryptoTransform4 != null)
						{
							cryptoTransform4.Dispose();
						}
					}
				}
				encrypt = !encrypt;
				index--;
			}
		}
		return data;
	}
}
