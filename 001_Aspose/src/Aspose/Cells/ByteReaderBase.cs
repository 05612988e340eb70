/*
 * Layers five block ciphers into one reversible byte transform for its subclasses, all keyed from
 * a single password-and-salt derivation, and supplies little-endian integer and 4-byte alignment
 * helpers. The constructor draws every layer's key and IV in turn from one FallbackDeriveBytes
 * stream, so each layer gets different material and the draw order fixes the keys. Transform runs
 * the layers forward with alternating encrypt and decrypt steps, and runs them backward with the
 * opposite steps to undo that.
 */
using System.Security.Cryptography;
namespace Aspose.Cells
{
internal abstract class ByteReaderBase
	{
		private readonly SymmetricAlgorithm[] algorithms;

		/// <summary>
		/// The long salt becomes its 8 little-endian bytes before derivation.
		/// </summary>
		public ByteReaderBase(byte[] password, long salt) : this(password, ByteReaderBase.LongToBytes(salt))
		{
		}

		public ByteReaderBase(byte[] password, byte[] salt)
		{
			FallbackDeriveBytes deriveBytes = new FallbackDeriveBytes(password, salt, 1);
			SymmetricAlgorithm[] array = new SymmetricAlgorithm[5];
			for (int i = 0; i < 5; i++)
			{
				CipherLayer layer = new CipherLayer(new SymmetricAlgorithm[]
				{
					new BlockCipherAlgorithm()
				});
				// Key then IV are read from the same stream for each of the five layers, so
				// reordering these calls or the loop changes every derived key.
				layer.Key = deriveBytes.GetBytes(layer.KeySize / 8);
				layer.IV = deriveBytes.GetBytes(layer.GetIvSizeBits() / 8);
				array[i] = layer;
			}
			this.algorithms = array;
		}

		protected static int AlignTo4(int value)
		{
			// Rounds up to a multiple of 4: 5 gives 8, and 8 stays 8.
			return (value + 3) / 4 * 4;
		}

		public static int AlignWithHeader(int value)
		{
			// Adds room for a 4-byte header before rounding: 5 becomes 9, then 12.
			return ByteReaderBase.AlignTo4(value + 4);
		}

		protected static byte[] LongToBytes(long value)
		{
			byte[] array = new byte[8];
			ByteReaderBase.WriteInt64(value, array, 0);
			return array;
		}

		/// <summary>
		/// Writes the lowest byte first (little-endian), matching ReadInt32 and WriteInt32.
		/// </summary>
		protected static void WriteInt64(long value, byte[] buffer, int offset)
		{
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
			return (int)(buffer[offset] | buffer[offset + 1] << 8 | buffer[offset + 2] << 16 | buffer[offset + 3] << 24);
		}

		protected static void WriteInt32(int value, byte[] buffer, int offset)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
			buffer[offset + 2] = (byte)(value >> 16);
			buffer[offset + 3] = (byte)(value >> 24);
		}

		protected byte[] Transform(byte[] data, bool encrypt)
		{
			if (encrypt)
			{
				// Forward order: layer 0 encrypts, 1 decrypts, 2 encrypts, 3 decrypts and 4
				// encrypts, because encrypt flips after each layer.
				SymmetricAlgorithm[] array = this.algorithms;
				for (int i = 0; i < array.Length; i++)
				{
					SymmetricAlgorithm symmetricAlgorithm = array[i];
					if (encrypt)
					{
						using (ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateEncryptor())
						{
							data = cryptoTransform.TransformFinalBlock(data, 0, data.Length);
						}
					}
					else
					{
						using (ICryptoTransform cryptoTransform2 = symmetricAlgorithm.CreateDecryptor())
						{
							data = cryptoTransform2.TransformFinalBlock(data, 0, data.Length);
						}
					}
					encrypt = !encrypt;
				}
			}
			else
			{
				// The reverse pass undoes the forward one: layer 4 decrypts, 3 encrypts, 2
				// decrypts, 1 encrypts and 0 decrypts; the bound 4 matches the five layers built
				// in the constructor.
				for (int i = 4; i >= 0; i--)
				{
					SymmetricAlgorithm symmetricAlgorithm = this.algorithms[i];
					if (encrypt)
					{
						using (ICryptoTransform cryptoTransform3 = symmetricAlgorithm.CreateEncryptor())
						{
							data = cryptoTransform3.TransformFinalBlock(data, 0, data.Length);
						}
					}
					else
					{
						using (ICryptoTransform cryptoTransform4 = symmetricAlgorithm.CreateDecryptor())
						{
							data = cryptoTransform4.TransformFinalBlock(data, 0, data.Length);
						}
					}
					encrypt = !encrypt;
				}
			}
			return data;
		}
	}
}
