/*
 * Encrypts or decrypts one block of 256, 512 or 1024 bits as 64-bit words through a size-specific
 * engine. Init turns key and tweak bytes into little-endian words, and SetKey and SetTweak store
 * them with derived extra words. The engine was handed these same arrays by the constructor, so a
 * later Init changes its key and tweak in place. ProcessBlock converts a block to words, runs the
 * engine in the direction set at Init, and writes the words back.
 */
using System;

internal sealed partial class TweakableBlockCipher : BlockCipher2
{
	/// <summary>
	/// Lookup tables of i % n for i from 0 to 79: Mod9 holds i % 9, Mod17 holds i % 17, Mod5 holds
	/// i % 5 and Mod3 holds i % 3. For example, Mod9[20] is 2 and Mod17[20] is 3.
	/// </summary>
	private static readonly int[] Mod9;

	private static readonly int[] Mod17;

	private static readonly int[] Mod5;

	private static readonly int[] Mod3;

	/// <summary>
	/// Block size in bytes; wordCount is the same size in 64-bit words. For 512 bits these are 64
	/// and 8.
	/// </summary>
	private readonly int blockSize;

	private readonly int wordCount;

	private readonly ulong[] blockWords;

	/// <summary>
	/// Holds the key words, one derived word at index wordCount, then a second copy of the key
	/// words, for 2 * wordCount + 1 entries.
	/// </summary>
	private readonly ulong[] keySchedule;

	private readonly CipherCore engine;

	private bool decryptMode;

	/// <summary>
	/// Holds the two tweak words, their XOR, then copies of both.
	/// </summary>
	private readonly ulong[] tweak = new ulong[5];

	static TweakableBlockCipher()
	{
		TweakableBlockCipher.Mod9 = new int[80];
		TweakableBlockCipher.Mod17 = new int[TweakableBlockCipher.Mod9.Length];
		TweakableBlockCipher.Mod5 = new int[TweakableBlockCipher.Mod9.Length];
		TweakableBlockCipher.Mod3 = new int[TweakableBlockCipher.Mod9.Length];
		for (int i = 0; i < TweakableBlockCipher.Mod9.Length; i++)
		{
			TweakableBlockCipher.Mod17[i] = i % 17;
			TweakableBlockCipher.Mod9[i] = i % 9;
			TweakableBlockCipher.Mod5[i] = i % 5;
			TweakableBlockCipher.Mod3[i] = i % 3;
		}
	}

	/// <summary>
	/// c is the block size in bits. Only 256, 512 and 1024 are accepted; any other value throws.
	/// </summary>
	public TweakableBlockCipher(int c)
	{
		this.blockSize = c / 8;
		this.wordCount = this.blockSize / 8;
		this.blockWords = new ulong[this.wordCount];
		this.keySchedule = new ulong[2 * this.wordCount + 1];
		switch (c)
		{
		case 256:
			this.engine = new Engine256(this.keySchedule, this.tweak);
			return;
		case 512:
			this.engine = new Engine512(this.keySchedule, this.tweak);
			return;
		case 1024:
			this.engine = new Engine1024(this.keySchedule, this.tweak);
			return;
		default:
			throw new ArgumentException(StringTable.GetString(-301795004));
		}
	}

	/// <summary>
	/// c selects decryption when true. A TokenBlob supplies a key and a tweak, a ByteBuffer9
	/// supplies only a key, and any other type throws. The key must be exactly blockSize bytes and
	/// the tweak exactly 16. A null key or tweak keeps the previous one, while the direction is
	/// updated in any case.
	/// </summary>
	public void Init(bool c, CipherParameters e)
	{
		byte[] array;
		byte[] array2;
		if (e is TokenBlob tweakParameters)
		{
			array = tweakParameters.GetSource().GetBytes();
			array2 = tweakParameters.GetData();
		}
		else
		{
			if (!(e is ByteBuffer9 keyParameter))
			{
				throw new ArgumentException(StringTable.GetString(-301793565) + StringHelpers.GetTypeName(e));
			}
			array = keyParameter.GetBytes();
			array2 = null;
		}
		ulong[] c2 = null;
		ulong[] e2 = null;
		if (array != null)
		{
			if (array.Length != this.blockSize)
			{
				throw new ArgumentException(StringTable.GetString(-301793737) + this.blockSize.ToString() + StringTable.GetString(-301793786));
			}
			c2 = new ulong[this.wordCount];
			ByteConverter2.CopyLittleEndian(array, 0, c2);
		}
		if (array2 != null)
		{
			if (array2.Length != 16)
			{
				throw new ArgumentException(StringTable.GetString(-301793680) + 16.ToString() + StringTable.GetString(-301790749));
			}
			e2 = new ulong[2];
			ByteConverter2.CopyLittleEndian(array2, 0, e2);
		}
		this.SetKeyAndTweak(c, c2, e2);
	}

	internal void SetKeyAndTweak(bool flag, ulong[] K, ulong[] IV)
	{
		this.decryptMode = flag;
		if (K != null)
		{
			this.SetKey(K);
		}
		if (IV != null)
		{
			this.SetTweak(IV);
		}
	}

	private void SetKey(ulong[] K)
	{
		if (K.Length != this.wordCount)
		{
			throw new ArgumentException(StringTable.GetString(-301793737) + this.wordCount.ToString() + StringTable.GetString(-301793711));
		}
		// XORs every key word into a fixed constant and stores the result after the key, then
		// copies the key once more behind it. With key words k0 to k3 the schedule becomes k0 k1
		// k2 k3 p k0 k1 k2 k3, where p is the constant XOR all four.
		ulong num = 2004413935125273122uL;
		for (int i = 0; i < this.wordCount; i++)
		{
			this.keySchedule[i] = K[i];
			num ^= this.keySchedule[i];
		}
		this.keySchedule[this.wordCount] = num;
		Array.Copy(this.keySchedule, 0, this.keySchedule, this.wordCount + 1, this.wordCount);
	}

	private void SetTweak(ulong[] IV)
	{
		if (IV.Length != 2)
		{
			throw new ArgumentException(StringTable.GetString(-301793725) + 2.ToString() + StringTable.GetString(-301793354));
		}
		this.tweak[0] = IV[0];
		this.tweak[1] = IV[1];
		// For tweak words t0 and t1 the array becomes t0, t1, t0^t1, t0, t1.
		this.tweak[2] = this.tweak[0] ^ this.tweak[1];
		this.tweak[3] = this.tweak[0];
		this.tweak[4] = this.tweak[1];
	}

	public string AlgorithmName
	{
		get
		{
			return StringTable.GetString(-301793376) + (this.blockSize * 8).ToString();
		}
	}

	public int Count()
	{
		return this.blockSize;
	}

	/// <summary>
	/// Checks that blockSize bytes are available at offset e in c and at offset i in g. The work
	/// runs in place in the shared blockWords array, so one instance must not process two blocks at
	/// once. Returns blockSize.
	/// </summary>
	public int ProcessBlock(byte[] c, int e, byte[] g, int i)
	{
		ArgumentChecks.CheckDataLength(c, e, this.blockSize, StringTable.GetString(-301825750));
		ArgumentChecks.CheckOutputLength(g, i, this.blockSize, StringTable.GetString(-301823028));
		ByteConverter2.CopyLittleEndian(c, e, this.blockWords);
		this.ProcessWords(this.blockWords, this.blockWords);
		ByteConverter2.CopyLittleEndian(this.blockWords, g, i);
		return this.blockSize;
	}

	internal int ProcessWords(ulong[] c, ulong[] e)
	{
		// A zero derived key word is treated as no key having been set.
		if (this.keySchedule[this.wordCount] == 0UL)
		{
			throw new InvalidOperationException(StringTable.GetString(-301793385));
		}
		if (c.Length != this.wordCount)
		{
			throw new ProcessingBaseException(StringTable.GetString(-301825750));
		}
		if (e.Length != this.wordCount)
		{
			throw new ProcessingException3(StringTable.GetString(-301823028));
		}
		if (this.decryptMode)
		{
			this.engine.Decrypt(c, e);
		}
		else
		{
			this.engine.Encrypt(c, e);
		}
		return this.wordCount;
	}

	/// <summary>
	/// Rotates c left by e bits, then XORs g. XorRotateRight reverses it:
	/// XorRotateRight(RotateLeftXor(x, e, g), e, g) equals x for e from 1 to 63.
	/// </summary>
	private static ulong RotateLeftXor(ulong c, int e, ulong g)
	{
		return (c << e | c >> 64 - e) ^ g;
	}

	private static ulong XorRotateRight(ulong c, int e, ulong g)
	{
		ulong num = c ^ g;
		return num >> e | num << 64 - e;
	}

	/// <summary>
	/// Base for the size-specific engines. It holds references to the outer cipher's key schedule
	/// and tweak arrays, not copies, so SetKey and SetTweak reach the engine directly.
	/// </summary>
	private abstract class CipherCore
	{
		protected readonly ulong[] tweakValues;

		protected readonly ulong[] expandedKeys;

		internal abstract void Decrypt(ulong[] input, ulong[] output);

		internal abstract void Encrypt(ulong[] input, ulong[] output);

		protected CipherCore(ulong[] keys, ulong[] tweakWords)
		{
			expandedKeys = keys;
			tweakValues = tweakWords;
		}
	}

	private sealed partial class Engine256 : CipherCore
	{
		public Engine256(ulong[] keys, ulong[] tweakWords) : base(keys, tweakWords)
		{
		}
	}

	private sealed partial class Engine512 : CipherCore
	{
		internal Engine512(ulong[] keys, ulong[] tweakWords) : base(keys, tweakWords)
		{
		}
	}

	private sealed partial class Engine1024 : CipherCore
	{
		public Engine1024(ulong[] keys, ulong[] tweakWords) : base(keys, tweakWords)
		{
		}
	}
}
