/*
 * Runs a key-encapsulation scheme over vectors of 256-coefficient polynomials, with degree 2, 3 or
 * 4 choosing the vector length. EncryptPayload builds a key pair, and EncryptBlock encrypts a
 * random message under a public key to produce cipherText plus a shared key. DecryptPayload
 * recovers that message and re-encrypts it through the same EncryptCore. It then compares the
 * result with the received ciphertext and swaps in a stored random value on mismatch before
 * deriving the key. ByteTransform does every hash and seed step, BitReader packs and unpacks
 * polynomials, and BlockDecoder expands seeds and multiplies.
 */
namespace Aspose.Cells
{
	internal sealed class KeyedCipher
	{
		/// <summary>
		/// Vector length and matrix dimension. The constructor maps 2, 3 and any other value to the
		/// (paramA, paramB) pairs (10,3), (8,4) and (6,6).
		/// </summary>
		private readonly int degree;

		private readonly int paramA;

		private readonly int paramB;

		private readonly int smallBlockSize;

		/// <summary>
		/// Bit width of packed secret coefficients and source width of the rounding shift: 13 bits,
		/// or 12 in fast mode.
		/// </summary>
		private readonly int wideBlockSize;

		private readonly int blockBytes;

		private readonly int totalBytes;

		private readonly int polyBytes;

		private readonly int vectorBytes;

		private readonly int scalarBytes;

		private readonly int publicKeyLength;

		private readonly int secretOffset;

		private readonly int offsetC;

		private readonly int totalLength;

		private readonly int chunkLength;

		private readonly int keyBits;

		private int roundingConstant;

		private int decodeConstant;

		private ByteTransform transform;

		private BitReader codec;

		private BlockDecoder decoder;

		private readonly bool largeKey;

		private readonly bool fastMode;

		internal KeyedCipher(int degree, int keyBits, bool largeKey, bool fastMode)
		{
			this.keyBits = keyBits;
			this.largeKey = largeKey;
			this.fastMode = fastMode;
			this.degree = degree;
			if (degree == 2)
			{
				paramA = 10;
				paramB = 3;
			}
			else if (degree == 3)
			{
				paramA = 8;
				paramB = 4;
			}
			else
			{
				paramA = 6;
				paramB = 6;
			}
			if (largeKey)
			{
				transform = new ByteTransform.StandardByteTransform();
			}
			else
			{
				transform = new ByteTransform.WideByteTransform();
			}
			if (fastMode)
			{
				wideBlockSize = 12;
				smallBlockSize = 64;
			}
			else
			{
				wideBlockSize = 13;
				smallBlockSize = paramA * 256 / 8;
			}
			// Worked sizes for degree 2 outside fast mode: blockBytes 13*256/8 = 416, totalBytes
			// 832, vectorBytes 640 (10 bits per coefficient), scalarBytes 96, publicKeyLength 672,
			// totalLength 832+672+64 = 1568, chunkLength 736.
			blockBytes = wideBlockSize * 256 / 8;
			totalBytes = this.degree * blockBytes;
			polyBytes = 320;
			vectorBytes = this.degree * polyBytes;
			scalarBytes = paramB * 256 / 8;
			// The public key is the packed rounded vector followed by the 32-byte matrix seed at
			// offset vectorBytes.
			publicKeyLength = vectorBytes + 32;
			secretOffset = totalBytes;
			offsetC = publicKeyLength;
			// The secret key holds the packed secret, then a copy of the public key at
			// secretOffset, then 32 bytes derived from the public key at totalLength-64, then 32
			// random bytes at totalLength-32.
			totalLength = secretOffset + publicKeyLength + 32 + 32;
			chunkLength = vectorBytes + scalarBytes;
			// Shift binds looser than subtraction, so this is 1 << (wideBlockSize - 11). That
			// gives 4 for 13 bits and 2 for 12, which is half the step dropped by the rounding
			// shift.
			roundingConstant = 1 << wideBlockSize - 10 - 1;
			// For paramB 3 and 13 bits this is 256 - (1 << 6) + (1 << 2) = 196. DecryptCore adds
			// it before shifting right by 9.
			decodeConstant = 256 - (1 << 10 - paramB - 1) + (1 << wideBlockSize - 10 - 1);
			codec = new BitReader(this);
			decoder = new BlockDecoder(this);
		}

		public bool IsLargeKey()
		{
			return largeKey;
		}

		public bool IsFastMode()
		{
			return fastMode;
		}

		public ByteTransform GetTransform()
		{
			return transform;
		}

		public int GetWideBlockSize()
		{
			return wideBlockSize;
		}

		public int GetTableSize()
		{
			return 256;
		}

		public int GetRoundCount()
		{
			return 10;
		}

		public int GetHeaderSize()
		{
			return 32;
		}

		public int GetDegree()
		{
			return degree;
		}

		public int GetParamB()
		{
			return paramB;
		}

		public int GetBlockBytes()
		{
			return blockBytes;
		}

		public int GetTotalBytes()
		{
			return totalBytes;
		}

		public int GetFooterSize()
		{
			return 32;
		}

		public int GetSmallBlockSize()
		{
			return smallBlockSize;
		}

		public int GetTrailerSize()
		{
			return 32;
		}

		public int GetParamA()
		{
			return paramA;
		}

		public BitReader GetCodec()
		{
			return codec;
		}

		public int GetKeyBytes()
		{
			return keyBits / 8;
		}

		public int GetChunkLength()
		{
			return chunkLength;
		}

		public int GetOffsetC()
		{
			return offsetC;
		}

		public int GetTotalLength()
		{
			return totalLength;
		}

		/// <summary>
		/// Expands the matrix from a public seed and the secret vector from a separate noise seed,
		/// then multiplies them and rounds the product. The secret is packed into secretKey, and
		/// the rounded product plus the seed into publicKey.
		/// </summary>
		private void GenerateKeys(byte[] publicKey, byte[] secretKey, RandomSource3 random)
		{
			short[][][] matrix = new short[degree][][];
			for (int i = 0; i < degree; i++)
			{
				short[][] matrixRow = new short[degree][];
				for (int j = 0; j < degree; j++)
				{
					short[] coefficients = new short[256];
					matrixRow[j] = coefficients;
				}
				matrix[i] = matrixRow;
			}
			short[][] secret = new short[degree][];
			for (int k = 0; k < degree; k++)
			{
				short[] coefficients = new short[256];
				secret[k] = coefficients;
			}
			short[][] product = new short[degree][];
			for (int l = 0; l < degree; l++)
			{
				short[] coefficients = new short[256];
				product[l] = coefficients;
			}
			byte[] seed = new byte[32];
			byte[] noiseSeed = new byte[32];
			random.NextBytes(seed);
			// The public seed is replaced by a transform of itself before use; the noise seed is
			// used as drawn.
			transform.TransformRange(seed, seed, 32, 32);
			random.NextBytes(noiseSeed);
			decoder.DecodeBlocks3D(matrix, seed);
			decoder.DecodeBlocks(secret, noiseSeed);
			// This is the same product as in EncryptCore, except that the last argument is 1 here
			// and 0 there.
			decoder.AccumulateBlocks(matrix, secret, product, 1);
			for (int m = 0; m < degree; m++)
			{
				for (int n = 0; n < 256; n++)
				{
					// Rounding adds roundingConstant, keeps 16 bits, and shifts right by
					// wideBlockSize - 10. With 13 bits, 1000 becomes (1000 + 4) >> 3 = 125.
					product[m][n] = (short)((((product[m][n] + roundingConstant) & 0xFFFF) >> wideBlockSize - 10));
				}
			}
			codec.ConvertQ(secretKey, secret);
			codec.ConvertP(publicKey, product);
			System.Array.Copy(seed, 0, publicKey, vectorBytes, seed.Length);
		}

		/// <summary>
		/// Generates a key pair rather than encrypting. After GenerateKeys, it copies the public
		/// key into the secret key and stores a transform of the public key at totalLength-64. It
		/// then fills the last 32 bytes with fresh random data, which DecryptPayload uses when its
		/// check fails. Always returns 0.
		/// </summary>
		public int EncryptPayload(byte[] publicKey, byte[] secretKey, RandomSource3 random)
		{
			GenerateKeys(publicKey, secretKey, random);
			for (int i = 0; i < publicKeyLength; i++)
			{
				secretKey[i + secretOffset] = publicKey[i];
			}
			transform.TransformWithOffset(secretKey, publicKey, totalLength - 64);
			byte[] noise = new byte[32];
			random.NextBytes(noise);
			System.Array.Copy(noise, 0, secretKey, totalLength - 32, noise.Length);
			return 0;
		}

		/// <summary>
		/// Encrypts a 32-byte message using a given noise seed. cipherText receives the rounded
		/// matrix product in its first vectorBytes bytes, followed by the message-carrying
		/// polynomial. DecryptPayload calls this again with recovered inputs and compares the
		/// output byte for byte.
		/// </summary>
		private void EncryptCore(byte[] message, byte[] noiseSeed, byte[] publicKey, byte[] cipherText)
		{
			short[][][] matrix = new short[degree][][];
			for (int j = 0; j < degree; j++)
			{
				short[][] matrixRow = new short[degree][];
				for (int k = 0; k < degree; k++)
				{
					short[] coefficients = new short[256];
					matrixRow[k] = coefficients;
				}
				matrix[j] = matrixRow;
			}
			short[][] secret = new short[degree][];
			for (int l = 0; l < degree; l++)
			{
				short[] coefficients = new short[256];
				secret[l] = coefficients;
			}
			short[][] product = new short[degree][];
			for (int m = 0; m < degree; m++)
			{
				short[] coefficients = new short[256];
				product[m] = coefficients;
			}
			short[][] publicVector = new short[degree][];
			for (int n = 0; n < degree; n++)
			{
				short[] coefficients = new short[256];
				publicVector[n] = coefficients;
			}
			short[] messagePoly = new short[256];
			short[] innerProduct = new short[256];
			// The matrix seed is read from offset vectorBytes to the end of the public key.
			byte[] seed = ArrayCopier.CopyRange(publicKey, vectorBytes, publicKey.Length);
			decoder.DecodeBlocks3D(matrix, seed);
			decoder.DecodeBlocks(secret, noiseSeed);
			decoder.AccumulateBlocks(matrix, secret, product, 0);
			for (int row = 0; row < degree; row++)
			{
				for (int column = 0; column < 256; column++)
				{
					product[row][column] = (short)((((product[row][column] + roundingConstant) & 0xFFFF) >> wideBlockSize - 10));
				}
			}
			codec.ConvertP(cipherText, product);
			codec.ReadVectorP(publicKey, publicVector);
			// Inner product of the public key's vector with the fresh secret.
			decoder.AccumulateRows(publicVector, secret, innerProduct);
			codec.ConvertQ(message, messagePoly);
			for (int index = 0; index < 256; index++)
			{
				// Each message bit is lifted to bit 9 and subtracted, then the sum is rounded to
				// paramB bits by shifting right by 10 - paramB. For example, paramB 3 shifts by 7.
				innerProduct[index] = (short)((((innerProduct[index] - (messagePoly[index] << 9) + roundingConstant) & 0xFFFF) >> 10 - paramB));
			}
			// Packed after the vector part, at offset vectorBytes.
			codec.ConvertQ(cipherText, vectorBytes, innerProduct);
		}

		/// <summary>
		/// Draws and transforms a 32-byte message, then hashes it together with a transform of the
		/// public key into a 64-byte digest whose second half seeds EncryptCore. It then overwrites
		/// that half with a transform of the ciphertext and derives the shared key from the digest.
		/// sharedKey receives keyBits/8 bytes from a 32-byte key, so keyBits above 256 makes the
		/// copy throw. Always returns 0.
		/// </summary>
		public int EncryptBlock(byte[] cipherText, byte[] sharedKey, byte[] publicKey, RandomSource3 random)
		{
			byte[] digest = new byte[64];
			byte[] buffer = new byte[64];
			byte[] message = new byte[32];
			random.NextBytes(message);
			transform.TransformWithOffset(message, message, 0);
			System.Array.Copy(message, 0, buffer, 0, 32);
			transform.TransformWithOffset(buffer, publicKey, 32);
			transform.TransformBuffer(digest, buffer);
			EncryptCore(buffer, ArrayCopier.CopyRange(digest, 32, digest.Length), publicKey, cipherText);
			transform.TransformWithOffset(digest, cipherText, 32);
			byte[] key = new byte[32];
			transform.TransformWithOffset(key, digest, 0);
			System.Array.Copy(key, 0, sharedKey, 0, keyBits / 8);
			return 0;
		}

		/// <summary>
		/// Unpacks the secret and the ciphertext's vector and takes their inner product. It then
		/// subtracts the lifted second ciphertext polynomial, adds decodeConstant, and packs the
		/// results shifted right by 9 into message.
		/// </summary>
		private void DecryptCore(byte[] secretKey, byte[] cipherText, byte[] message)
		{
			short[][] secret = new short[degree][];
			for (int i = 0; i < degree; i++)
			{
				short[] coefficients = new short[256];
				secret[i] = coefficients;
			}
			short[][] cipherVector = new short[degree][];
			for (int j = 0; j < degree; j++)
			{
				short[] coefficients = new short[256];
				cipherVector[j] = coefficients;
			}
			short[] innerProduct = new short[256];
			short[] cipherPoly = new short[256];
			codec.ConvertQ(secretKey, 0, secret);
			codec.ReadVectorP(cipherText, cipherVector);
			decoder.AccumulateRows(cipherVector, secret, innerProduct);
			codec.ConvertP(cipherText, vectorBytes, cipherPoly);
			for (int k = 0; k < 256; k++)
			{
				// With paramB 3, the ciphertext coefficient is lifted by 7 bits, subtracted, and
				// 196 is added before the 16-bit result is shifted right by 9.
				innerProduct[k] = (short)((((innerProduct[k] + decodeConstant - (cipherPoly[k] << 10 - paramB)) & 0xFFFF) >> 9));
			}
			codec.ConvertP(message, innerProduct);
		}

		/// <summary>
		/// Recovers the message and rebuilds the 64-byte hash input from it plus the stored
		/// public-key transform. It re-encrypts into expected and compares that with the first
		/// chunkLength bytes of cipherText. On a match the digest's first half derives the key; on
		/// a mismatch it is first overwritten with the secret key's last 32 random bytes. A key is
		/// produced either way and 0 is returned.
		/// </summary>
		public int DecryptPayload(byte[] sharedKey, byte[] cipherText, byte[] secretKey)
		{
			byte[] expected = new byte[chunkLength];
			byte[] buffer = new byte[64];
			byte[] digest = new byte[64];
			byte[] key;
			byte[] publicKey = ArrayCopier.CopyRange(secretKey, secretOffset, secretKey.Length);
			DecryptCore(secretKey, cipherText, buffer);
			for (int i = 0; i < 32; i++)
			{
				buffer[32 + i] = secretKey[totalLength - 64 + i];
			}
			transform.TransformBuffer(digest, buffer);
			EncryptCore(buffer, ArrayCopier.CopyRange(digest, 32, digest.Length), publicKey, expected);
			// Compare gives 1 when any byte differs and 0 when all match; that bit selects the
			// overwrite below.
			int failed = Compare(cipherText, expected, chunkLength);
			transform.TransformWithOffset(digest, cipherText, 32);
			ConditionalMove(digest, secretKey, totalLength - 32, 32, (byte)failed);
			key = new byte[32];
			transform.TransformWithOffset(key, digest, 0);
			System.Array.Copy(key, 0, sharedKey, 0, keyBits / 8);
			return 0;
		}

		/// <summary>
		/// ORs every XOR difference without stopping at the first mismatch. As unsigned,
		/// -difference has its top bit set exactly when difference is 1..255: 0 gives 0, while 5
		/// gives 0xFFFFFFFB &gt;&gt; 31 = 1.
		/// </summary>
		private static int Compare(byte[] left, byte[] right, int length)
		{
			int difference = 0;
			for (int i = 0; i < length; i++)
			{
				difference |= left[i] ^ right[i];
			}
			return (int)((uint)(-difference) >> 31);
		}

		/// <summary>
		/// Negating condition turns 1 into the mask 0xFF, which copies the source bytes from offset
		/// into target, and 0 into mask 0, which leaves target as it is. Every byte is processed
		/// either way. Other values give partial masks, so only 0 or 1 may be passed.
		/// </summary>
		private static void ConditionalMove(byte[] target, byte[] source, int offset, int length, byte condition)
		{
			condition = (byte)(-condition);
			for (int j = 0; j < length; j++)
			{
				target[j] ^= (byte)(condition & (source[j + offset] ^ target[j]));
			}
		}
	}
}
