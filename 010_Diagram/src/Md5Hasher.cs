using System.Text;

/// <summary>
/// MD5 message digest algorithm class.
/// </summary>
internal sealed class Md5Hasher
{
	private static byte[] padding;
	private uint[] count = new uint[2];
	private uint[] state = new uint[4];
	private byte[] buffer = new byte[64];
	private byte[] digest = new byte[16];

	public Md5Hasher()
	{
		state[0] = 0x67452301;
		state[1] = 0xefcdab89;
		state[2] = 0x98badcfe;
		state[3] = 0x10325476;
	}

	static Md5Hasher()
	{
		byte[] bytes = new byte[64];
		bytes[0] = 0x80;
		padding = bytes;
	}

	/// <summary>
	/// Computes the 16-byte MD5 digest of an array of bytes.
	/// </summary>
	/// <param name="input">The value to process.</param>
	/// <returns>The digest bytes.</returns>
	public static byte[] ComputeHash(byte[] input)
	{
		return ComputeHash(input, input.Length);
	}

	/// <summary>
	/// Computes the MD5 digest of an array of bytes as a hexadecimal string.
	/// </summary>
	/// <param name="input">The value to process.</param>
	/// <returns>The digest as a hexadecimal string.</returns>
	public static string ToHexString(byte[] input)
	{
		byte[] hash = ComputeHash(input);
		StringBuilder builder = new StringBuilder();
		for (int index = 0; index < hash.Length; index++)
		{
			builder.Append(string.Format(StringTable.GetString2(-231418573), hash[index]));
		}
		return builder.ToString();
	}

	/// <summary>
	/// Computes the 16-byte MD5 digest of an array of bytes.
	/// </summary>
	/// <param name="input">The value to process.</param>
	/// <param name="length">The length to process.</param>
	/// <returns>The digest bytes.</returns>
	public static byte[] ComputeHash(byte[] input, int length)
	{
		Md5Hasher hasher = new Md5Hasher();
		hasher.Update(input, length);
		hasher.Finish();
		return hasher.GetDigest();
	}

	/// <summary>
	/// The actual algorithm
	/// </summary>
	/// <param name="input">The value to process.</param>
	/// <param name="length">The length to process.</param>
	public void Update(byte[] input, int length)
	{
		int offset;
		int index = (int)(unchecked((uint)count[0] >> 3)) & 0x3F;
		if (unchecked((uint)((int)count[0] + (length << 3))) < count[0])
		{
			count[1]++;
		}
		count[0] += unchecked(
#if NET45 || NET471 || NET50 || NET60
			(uint)
#else
			(uint)(int)
#endif
			(length << 3));
		count[1] += (uint)length >> 29;
		int position, word;
		uint[] block = new uint[16];
		for (position = 0; position < length; position++)
		{
			buffer[index++] = input[position];
			if (index == 0x40)
			{
				word = 0;
				offset = 0;
				while (word < 16)
				{
					block[word] = unchecked(
#if NET45 || NET471 || NET50 || NET60
						(uint)
#else
						(uint)(int)
#endif
						((uint)buffer[offset + 3] << 24 | (uint)buffer[offset + 2] << 16 | (uint)buffer[offset + 1] << 8 | buffer[offset]));
					word++;
					offset += 4;
				}
				Transform(block);
				index = 0;
			}
		}
	}

	/// <summary>
	/// Digest calculation
	/// </summary>
	public void Finish()
	{
		int offset;
		uint[] block = new uint[16];
		block[14] = count[0];
		block[15] = count[1];
		int word;
		int index = (int)(unchecked((uint)count[0] >> 3)) & 0x3F;
		int padLength = (index < 56) ? (56 - index) : (120 - index);
		Update(padding, padLength);
		word = 0;
		offset = 0;
		while (word < 14)
		{
			block[word] = unchecked(
#if NET45 || NET471 || NET50 || NET60
				(uint)
#else
				(uint)(int)
#endif
				((uint)buffer[offset + 3] << 24 | (uint)buffer[offset + 2] << 16 | (uint)buffer[offset + 1] << 8 | buffer[offset]));
			word++;
			offset += 4;
		}
		Transform(block);
		EncodeState();
	}

	/// <summary>
	/// Fills Message Digest value
	/// </summary>
	public void EncodeState()
	{
		int word = 0;
		int offset = 0;
		while (word < 4)
		{
			GetDigest()[offset] = (byte)state[word];
			GetDigest()[offset + 1] = (byte)(state[word] >> 8);
			GetDigest()[offset + 2] = (byte)(state[word] >> 16);
			GetDigest()[offset + 3] = (byte)(state[word] >> 24);
			word++;
			offset += 4;
		}
	}

	private void Transform(uint[] x)
	{
		uint a = state[0];
		uint b = state[1];
		uint c = state[2];
		uint d = state[3];
		FF(ref a, b, c, d, x[0], 7u, 0xd76aa478);
		FF(ref d, a, b, c, x[1], 12u, 0xe8c7b756);
		FF(ref c, d, a, b, x[2], 17u, 0x242070db);
		FF(ref b, c, d, a, x[3], 22u, 0xc1bdceee);
		FF(ref a, b, c, d, x[4], 7u, 0xf57c0faf);
		FF(ref d, a, b, c, x[5], 12u, 0x4787c62a);
		FF(ref c, d, a, b, x[6], 17u, 0xa8304613);
		FF(ref b, c, d, a, x[7], 22u, 0xfd469501);
		FF(ref a, b, c, d, x[8], 7u, 0x698098d8);
		FF(ref d, a, b, c, x[9], 12u, 0x8b44f7af);
		FF(ref c, d, a, b, x[10], 17u, 0xffff5bb1);
		FF(ref b, c, d, a, x[11], 22u, 0x895cd7be);
		FF(ref a, b, c, d, x[12], 7u, 0x6b901122);
		FF(ref d, a, b, c, x[13], 12u, 0xfd987193);
		FF(ref c, d, a, b, x[14], 17u, 0xa679438e);
		FF(ref b, c, d, a, x[15], 22u, 0x49b40821);
		GG(ref a, b, c, d, x[1], 5u, 0xf61e2562);
		GG(ref d, a, b, c, x[6], 9u, 0xc040b340);
		GG(ref c, d, a, b, x[11], 14u, 0x265e5a51);
		GG(ref b, c, d, a, x[0], 20u, 0xe9b6c7aa);
		GG(ref a, b, c, d, x[5], 5u, 0xd62f105d);
		GG(ref d, a, b, c, x[10], 9u, 0x2441453);
		GG(ref c, d, a, b, x[15], 14u, 0xd8a1e681);
		GG(ref b, c, d, a, x[4], 20u, 0xe7d3fbc8);
		GG(ref a, b, c, d, x[9], 5u, 0x21e1cde6);
		GG(ref d, a, b, c, x[14], 9u, 0xc33707d6);
		GG(ref c, d, a, b, x[3], 14u, 0xf4d50d87);
		GG(ref b, c, d, a, x[8], 20u, 0x455a14ed);
		GG(ref a, b, c, d, x[13], 5u, 0xa9e3e905);
		GG(ref d, a, b, c, x[2], 9u, 0xfcefa3f8);
		GG(ref c, d, a, b, x[7], 14u, 0x676f02d9);
		GG(ref b, c, d, a, x[12], 20u, 0x8d2a4c8a);
		HH(ref a, b, c, d, x[5], 4u, 0xfffa3942);
		HH(ref d, a, b, c, x[8], 11u, 0x8771f681);
		HH(ref c, d, a, b, x[11], 16u, 0x6d9d6122);
		HH(ref b, c, d, a, x[14], 23u, 0xfde5380c);
		HH(ref a, b, c, d, x[1], 4u, 0xa4beea44);
		HH(ref d, a, b, c, x[4], 11u, 0x4bdecfa9);
		HH(ref c, d, a, b, x[7], 16u, 0xf6bb4b60);
		HH(ref b, c, d, a, x[10], 23u, 0xbebfbc70);
		HH(ref a, b, c, d, x[13], 4u, 0x289b7ec6);
		HH(ref d, a, b, c, x[0], 11u, 0xeaa127fa);
		HH(ref c, d, a, b, x[3], 16u, 0xd4ef3085);
		HH(ref b, c, d, a, x[6], 23u, 0x4881d05);
		HH(ref a, b, c, d, x[9], 4u, 0xd9d4d039);
		HH(ref d, a, b, c, x[12], 11u, 0xe6db99e5);
		HH(ref c, d, a, b, x[15], 16u, 0x1fa27cf8);
		HH(ref b, c, d, a, x[2], 23u, 0xc4ac5665);
		II(ref a, b, c, d, x[0], 6u, 0xf4292244);
		II(ref d, a, b, c, x[7], 10u, 0x432aff97);
		II(ref c, d, a, b, x[14], 15u, 0xab9423a7);
		II(ref b, c, d, a, x[5], 21u, 0xfc93a039);
		II(ref a, b, c, d, x[12], 6u, 0x655b59c3);
		II(ref d, a, b, c, x[3], 10u, 0x8f0ccc92);
		II(ref c, d, a, b, x[10], 15u, 0xffeff47d);
		II(ref b, c, d, a, x[1], 21u, 0x85845dd1);
		II(ref a, b, c, d, x[8], 6u, 0x6fa87e4f);
		II(ref d, a, b, c, x[15], 10u, 0xfe2ce6e0);
		II(ref c, d, a, b, x[6], 15u, 0xa3014314);
		II(ref b, c, d, a, x[13], 21u, 0x4e0811a1);
		II(ref a, b, c, d, x[4], 6u, 0xf7537e82);
		II(ref d, a, b, c, x[11], 10u, 0xbd3af235);
		II(ref c, d, a, b, x[2], 15u, 0x2ad7d2bb);
		II(ref b, c, d, a, x[9], 21u, 0xeb86d391);
		state[0] += a;
		state[1] += b;
		state[2] += c;
		state[3] += d;
	}

	private static uint F(uint x, uint y, uint z)
	{
		return (x & y) | (~x & z);
	}

	private static uint G(uint x, uint y, uint z)
	{
		return (x & z) | (y & ~z);
	}

	private static uint H(uint x, uint y, uint z)
	{
		return (x ^ y) ^ z;
	}

	private static uint I(uint x, uint y, uint z)
	{
		return y ^ (x | ~z);
	}

	private static uint RotateLeft(uint value, uint bits)
	{
		return (value << (int)bits) | (value >> (32 - (int)bits));
	}

	private static void FF(ref uint a, uint b, uint c, uint d, uint x, uint shift, uint constant)
	{
		a += F(b, c, d) + x + constant;
		a = RotateLeft(a, shift);
		a += b;
	}

	private static void GG(ref uint a, uint b, uint c, uint d, uint x, uint shift, uint constant)
	{
		a += G(b, c, d) + x + constant;
		a = RotateLeft(a, shift);
		a += b;
	}

	private static void HH(ref uint a, uint b, uint c, uint d, uint x, uint shift, uint constant)
	{
		a += H(b, c, d) + x + constant;
		a = RotateLeft(a, shift);
		a += b;
	}

	private static void II(ref uint a, uint b, uint c, uint d, uint x, uint shift, uint constant)
	{
		a += I(b, c, d) + x + constant;
		a = RotateLeft(a, shift);
		a += b;
	}

	/// <summary>
	/// Gets the message digest.
	/// </summary>
	/// <returns>The digest bytes.</returns>
	public byte[] GetDigest()
	{
		return digest;
	}

	/// <summary>
	/// Sets the message digest.
	/// </summary>
	/// <param name="value">The value to be set.</param>
	public void SetDigest(byte[] value)
	{
		digest = value;
	}
}
