/*
 * Generates DSA domain parameters p, q and g from a digest and a random source. Initialize selects
 * a path that builds a 160-bit q and needs the digest to be CipherThree; InitializeValidated
 * selects a path that checks L and N pairs and can derive g from the seed and an index. One of the
 * two must be called before GenerateParameters, which dispatches on the flag they set. Both paths
 * hash a random seed into a candidate prime q, then step an offset through hashes to build
 * candidates p with p ≡ 1 mod 2q.
 */
using Org.BouncyCastle.Math;
using System;

internal sealed class DsaParametersGenerator
{
	private IByteStream digest;

	private int keyLength;

	private int qLength;

	private int certainty;

	private RandomSource3 random;

	private bool useValidated;

	private int usageIndex;

	public DsaParametersGenerator()
		: this(new CipherThree())
	{
	}

	public DsaParametersGenerator(IByteStream digest)
	{
		this.digest = digest;
	}

	/// <summary>
	/// Accepts only sizes from 512 to 1024 in steps of 64, per IsValidDsaStrength; e.g. 768 passes
	/// and 2048 throws.
	/// </summary>
	public void Initialize(int size, int certainty, RandomSource3 random)
	{
		if (!IsValidDsaStrength(size))
		{
			throw new ArgumentException("Primes must be 512, 768, 1024, 1280, 1536, 1792, 2048, 2304, 2560, 2816 or 3072 bits long.", "primeSize");
		}
		useValidated = false;
		keyLength = size;
		qLength = GetDefaultN(size);
		this.certainty = certainty;
		this.random = random;
	}

	public void InitializeValidated(ValueSlot2 parameters)
	{
		useValidated = true;
		keyLength = parameters.GetStart();
		qLength = parameters.GetLength();
		certainty = parameters.GetDepth();
		random = parameters.GetOwner();
		usageIndex = parameters.GetOrdinal();
		// Accepts only 1024, 2048 or 3072: 1536 is in range but 1536 % 1024 = 512, so it throws.
		if (keyLength < 1024 || keyLength > 3072 || keyLength % 1024 != 0)
		{
			throw new ArgumentException("L values must be 1024, 2048 or 3072", StringTable.xjd(-301261557));
		}
		if (keyLength == 1024 && qLength != 160)
		{
			throw new ArgumentException("N must be 160 for L = 1024");
		}
		if (keyLength == 2048 && qLength != 224 && qLength != 256)
		{
			throw new ArgumentException("N must be 224 or 256 for L = 2048");
		}
		if (keyLength == 3072 && qLength != 256)
		{
			throw new ArgumentException("N must be 256 for L = 3072");
		}
		// Position() is read as the digest length in bytes; a 20-byte digest gives 160 bits,
		// enough for N=160 but not 224 or 256.
		if (digest.Position() * 8 < qLength)
		{
			throw new InvalidOperationException("Hash size is not large enough to support this DSA parameters");
		}
	}

	public DsaParameters2 GenerateParameters()
	{
		if (!useValidated)
		{
			return GenerateParametersV1();
		}
		return GenerateParametersV2();
	}

	protected DsaParameters2 GenerateParametersV1()
	{
		byte[] seed = new byte[20];
		byte[] part1 = new byte[20];
		byte[] part2 = new byte[20];
		byte[] u = new byte[20];
		// n counts full 160-bit hash blocks below the top block; for L=1024, n=1023/160=6, so six
		// blocks fill 120 of w's 128 bytes and one more hash supplies the top 8.
		int n = (keyLength - 1) / 160;
		byte[] w = new byte[keyLength / 8];
		if (!(digest is CipherThree))
		{
			throw new InvalidOperationException("can only use SHA-1 for generating DSA parameters");
		}
		while (true)
		{
			random.NextBytes(seed);
			DigestInto(digest, seed, part1);
			Array.Copy(seed, 0, part2, 0, seed.Length);
			IncrementBytes(part2);
			DigestInto(digest, part2, part2);
			for (int i = 0; i != u.Length; i++)
			{
				u[i] = (byte)(part1[i] ^ part2[i]);
			}
			// Setting the top and bottom bits makes q exactly 160 bits and odd before the
			// primality test.
			u[0] |= 128;
			u[19] |= 1;
			BigInteger q = new BigInteger(1, u);
			if (!q.IsProbablePrime(certainty))
			{
				continue;
			}
			// offset starts at seed+1 and each block hash increments it first, so the first p
			// block hashes seed+2; it keeps counting across counters.
			byte[] offset = ArrayCopier.acrp(seed);
			IncrementBytes(offset);
			// After 4096 counters with no prime p, the outer loop draws a new seed.
			for (int counter = 0; counter < 4096; counter++)
			{
				for (int k = 0; k < n; k++)
				{
					IncrementBytes(offset);
					DigestInto(digest, offset, part1);
					Array.Copy(part1, 0, w, w.Length - (k + 1) * part1.Length, part1.Length);
				}
				IncrementBytes(offset);
				DigestInto(digest, offset, part1);
				Array.Copy(part1, part1.Length - (w.Length - n * part1.Length), w, 0, w.Length - n * part1.Length);
				// Forces bit L-1 so x has exactly L bits.
				w[0] |= 128;
				BigInteger x = new BigInteger(1, w);
				// c = x mod 2q and p = x - (c - 1) leave p ≡ 1 mod 2q; e.g. q=11, x=100 gives
				// c=12, p=89, and 89 mod 22 = 1. The subtraction can drop p below L bits, so
				// BitLength is rechecked.
				BigInteger c = x.Mod(q.ShiftLeft(1));
				BigInteger p = x.Subtract(c.Subtract(BigInteger.One));
				if (p.BitLength == keyLength && p.IsProbablePrime(certainty))
				{
					BigInteger g = CalculateGenerator(p, q, random);
					return new DsaParameters2(p, q, g, new ByteKey(seed, counter));
				}
			}
		}
	}

	/// <summary>
	/// Raises a random value, bounded by 2 and p-2, to e = (p-1)/q mod p; results of 0 or 1
	/// (BitLength at most 1) are redrawn.
	/// </summary>
	protected BigInteger CalculateGenerator(BigInteger p, BigInteger q, RandomSource3 random)
	{
		BigInteger e = p.Subtract(BigInteger.One).Divide(q);
		BigInteger pSub2 = p.Subtract(BigInteger.Two);
		BigInteger g;
		do
		{
			g = BigIntegerGenerator.RandomBelow(BigInteger.Two, pSub2, random).ModPow(e, p);
		}
		while (g.BitLength <= 1);
		return g;
	}

	protected DsaParameters2 GenerateParametersV2()
	{
		IByteStream hash = digest;
		// n and b split L-1 bits into hash blocks: with outlen 256 and L=2048, n=7 full blocks and
		// the last block keeps b=255 bits.
		int outlen = hash.Position() * 8;
		byte[] seed = new byte[qLength / 8];
		int n = (keyLength - 1) / outlen;
		int b = (keyLength - 1) % outlen;
		byte[] output = new byte[hash.Position()];
		while (true)
		{
			random.NextBytes(seed);
			DigestInto(hash, seed, output);
			// Reduces the hash mod 2^(N-1), then sets bit 0 and bit N-1, so q is odd and exactly N
			// bits long.
			BigInteger q = new BigInteger(1, output).Mod(BigInteger.One.ShiftLeft(qLength - 1)).SetBit(0).SetBit(qLength - 1);
			if (!q.IsProbablePrime(certainty))
			{
				continue;
			}
			byte[] offset = ArrayCopier.acrp(seed);
			// The counter limit is 4L, e.g. 8192 for L=2048; running out draws a new seed.
			int counterLimit = 4 * keyLength;
			for (int counter = 0; counter < counterLimit; counter++)
			{
				BigInteger w = BigInteger.Zero;
				int exp = 0;
				for (int j = 0; j <= n; j++)
				{
					IncrementBytes(offset);
					DigestInto(hash, offset, output);
					BigInteger v = new BigInteger(1, output);
					if (j == n)
					{
						v = v.Mod(BigInteger.One.ShiftLeft(b));
					}
					w = w.Add(v.ShiftLeft(exp));
					exp += outlen;
				}
				// w holds at most n*outlen+b = L-1 bits, so adding 2^(L-1) sets the top bit.
				BigInteger x = w.Add(BigInteger.One.ShiftLeft(keyLength - 1));
				BigInteger c = x.Mod(q.ShiftLeft(1));
				BigInteger p = x.Subtract(c.Subtract(BigInteger.One));
				if (p.BitLength != keyLength || !p.IsProbablePrime(certainty))
				{
					continue;
				}
				// A negative index skips seeded generation. If the seeded search returns null, g
				// comes from the random fallback and the index is not recorded in ByteKey.
				if (usageIndex >= 0)
				{
					BigInteger seededG = CalculateGeneratorWithSeed(hash, p, q, seed, usageIndex);
					if (seededG != null)
					{
						return new DsaParameters2(p, q, seededG, new ByteKey(seed, counter, usageIndex));
					}
				}
				BigInteger g = CalculateGeneratorFallback(p, q, random);
				return new DsaParameters2(p, q, g, new ByteKey(seed, counter));
			}
		}
	}

	protected BigInteger CalculateGeneratorFallback(BigInteger p, BigInteger q, RandomSource3 random)
	{
		return CalculateGenerator(p, q, random);
	}

	/// <summary>
	/// Builds seed, fixed bytes, index and two counter bytes; index keeps only its low 8 bits. Each
	/// pass increments the buffer big-endian, so the last two bytes count 1, 2 and on; the hash
	/// raised to e mod p is returned once it is at least 2, else null after 65535 tries.
	/// </summary>
	protected BigInteger CalculateGeneratorWithSeed(IByteStream hash, BigInteger p, BigInteger q, byte[] seed, int index)
	{
		BigInteger e = p.Subtract(BigInteger.One).Divide(q);
		byte[] array = ByteEncoder.DecodeHexText("Aspose.Cells.");
		byte[] array2 = new byte[seed.Length + array.Length + 1 + 2];
		Array.Copy(seed, 0, array2, 0, seed.Length);
		Array.Copy(array, 0, array2, seed.Length, array.Length);
		array2[array2.Length - 3] = (byte)index;
		byte[] value = new byte[hash.Position()];
		for (int i = 1; i < 65536; i++)
		{
			IncrementBytes(array2);
			DigestInto(hash, array2, value);
			BigInteger w = new BigInteger(1, value);
			BigInteger g = w.ModPow(e, p);
			if (g.CompareTo(BigInteger.Two) >= 0)
			{
				return g;
			}
		}
		return null;
	}

	/// <summary>
	/// Accepts 512 to 1024 in multiples of 64 (size &amp; 63 == 0); e.g. 960 passes, 1000 and 1088
	/// fail.
	/// </summary>
	private static bool IsValidDsaStrength(int size)
	{
		if (size >= 512 && size <= 1024)
		{
			return (size & 63) == 0;
		}
		return false;
	}

	/// <summary>
	/// Writes all of input to the digest, then reads the digest value into output starting at
	/// offset 0.
	/// </summary>
	protected static void DigestInto(IByteStream hash, byte[] input, byte[] output)
	{
		hash.WriteBytes(input, 0, input.Length);
		hash.ReadBytes(output, 0);
	}

	private static int GetDefaultN(int size)
	{
		if (size <= 1024)
		{
			return 160;
		}
		return 256;
	}

	/// <summary>
	/// Adds one as a big-endian unsigned number, carrying left while a byte wraps to 0; e.g.
	/// {0x01,0xFF} becomes {0x02,0x00}, and all 0xFF bytes wrap to zeros.
	/// </summary>
	protected static void IncrementBytes(byte[] buffer)
	{
		for (int num = buffer.Length - 1; num >= 0; num--)
		{
			byte b = (byte)(buffer[num] + 1);
			buffer[num] = b;
			if (b != 0)
			{
				break;
			}
		}
	}
}
