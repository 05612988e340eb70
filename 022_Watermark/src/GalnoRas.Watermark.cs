internal sealed partial class CascadeCipher : System.Security.Cryptography.SymmetricAlgorithm
{
	[System.Serializable]
	private sealed partial class ComparerCache
	{
		/// <summary>
		/// Lazily filled by the CascadeCipher constructor with a delegate bound to
		/// Instance.Compare. Every later construction reuses that delegate instead of allocating a
		/// new one, so all cascades are sorted by the same order.
		/// </summary>
		public static System.Comparison<System.Security.Cryptography.SymmetricAlgorithm> OrderComparer;

		/// <summary>
		/// The single instance whose Compare method backs OrderComparer.
		/// </summary>
		public static readonly CascadeCipher.ComparerCache Instance = new CascadeCipher.ComparerCache();
	}

	private sealed partial class CascadeTransform : System.Security.Cryptography.ICryptoTransform, System.IDisposable
	{
		/// <summary>
		/// The key and iv arrays are kept by reference, not copied, so later changes the caller
		/// makes to either array are seen by this transform.
		/// </summary>
		private readonly byte[] key;

		private readonly byte[] iv;

		/// <summary>
		/// These are the cipher's already-sorted algorithms, so index 0 and the last index mean the
		/// same stages here as in CascadeCipher.
		/// </summary>
		private readonly System.Security.Cryptography.SymmetricAlgorithm[] algorithms;

		/// <summary>
		/// This is the only field that is not readonly, because Dispose sets it to null after
		/// disposing its entries.
		/// </summary>
		private System.Security.Cryptography.ICryptoTransform[] transforms;

		private readonly bool encrypting;

		/// <summary>
		/// Block size in bytes, taken from the last algorithm in sorted order: a BlockSize of 128
		/// bits gives 16. InputBlockSize and OutputBlockSize both report it, since the transform
		/// neither pads nor expands data.
		/// </summary>
		private readonly int blockSize;

		public CascadeTransform(System.Security.Cryptography.SymmetricAlgorithm[] algorithms, byte[] key, byte[] iv, bool encrypting)
		{
			this.key = key;
			this.iv = iv;
			this.algorithms = algorithms;
			this.encrypting = encrypting;
			blockSize = algorithms[algorithms.Length - 1].BlockSize / 8;
		}

		public int InputBlockSize
		{
			get
			{
				return blockSize;
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return blockSize;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		public bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Disposes each non-null inner transform and then drops the array. A second Dispose call
		/// finds transforms null and does nothing.
		/// </summary>
		public void Dispose()
		{
			if (transforms != null)
			{
				System.Security.Cryptography.ICryptoTransform[] array = transforms;
				foreach (System.Security.Cryptography.ICryptoTransform cryptoTransform in array)
				{
					if (cryptoTransform != null)
					{
						cryptoTransform.Dispose();
					}
				}
				transforms = null;
			}
		}

		/// <summary>
		/// There is no padding, so the result is exactly inputCount bytes long. The method
		/// allocates that buffer and lets TransformBlock fill it from offset 0. For example, 32
		/// input bytes produce a 32-byte array.
		/// </summary>
		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] array = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, array, 0);
			return array;
		}

		/// <summary>
		/// Works in place on the output buffer and returns inputCount on both paths. outputBuffer
		/// must have room for inputCount bytes from outputOffset on, or the initial copy throws.
		/// </summary>
		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			// The input is copied to the output first, so every later step reads and writes only
			// outputBuffer and the caller's input stays unchanged.
			System.Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
			// The parameterless FlushPending runs on both paths before any data is processed.
			this.FlushPending();
			// On decryption the copied range goes to ProcessBlock. On encryption it goes to the
			// three-argument FlushPending overload instead.
			if (!encrypting)
			{
				ProcessBlock(outputBuffer, outputOffset, inputCount);
				return inputCount;
			}
			this.FlushPending(outputBuffer, outputOffset, inputCount);
			return inputCount;
		}
	}

	/// <summary>
	/// Holds the caller's algorithms in comparer order. The array itself is a private copy, but the
	/// algorithm objects it holds are the caller's own.
	/// </summary>
	private readonly System.Security.Cryptography.SymmetricAlgorithm[] algorithms;

	/// <summary>
	/// BlockSize of the first algorithm in sorted order, in bits. The cipher's reported BlockSize
	/// comes from the last algorithm instead.
	/// </summary>
	private readonly int firstBlockSize;

	/// <summary>
	/// Throws NullReferenceException for a null array and IndexOutOfRangeException for an empty
	/// one, because the block size is read from the last element. Each passed algorithm object is
	/// changed in place to ECB mode with no padding.
	/// </summary>
	public CascadeCipher(params System.Security.Cryptography.SymmetricAlgorithm[] algorithms)
	{
		// Assigning the clone to the parameter, not the field, means the sort below reorders only
		// this private copy and never the caller's array. Array.Clone is shallow, so the algorithm
		// objects are still shared.
		algorithms = (System.Security.Cryptography.SymmetricAlgorithm[])algorithms.Clone();
		System.Security.Cryptography.SymmetricAlgorithm[] sorted = algorithms;
		System.Comparison<System.Security.Cryptography.SymmetricAlgorithm> comparison;
		// Builds the comparison delegate once and caches it in ComparerCache. Later constructions
		// take the cached one.
		if ((comparison = CascadeCipher.ComparerCache.OrderComparer) == null)
		{
			comparison = (CascadeCipher.ComparerCache.OrderComparer = new System.Comparison<System.Security.Cryptography.SymmetricAlgorithm>(CascadeCipher.ComparerCache.Instance.Compare));
		}
		// The sort fixes which algorithm counts as first and which as last. Both the block sizes
		// below and the transform's block size depend on that order.
		System.Array.Sort<System.Security.Cryptography.SymmetricAlgorithm>(sorted, comparison);
		this.algorithms = algorithms;
		int num = 0;
		System.Security.Cryptography.SymmetricAlgorithm[] array = algorithms;
		// The cascade's key size is the sum of the members' key sizes. For example, algorithms of
		// 128 and 256 bits give a 384-bit key, which is the only legal size.
		for (int i = 0; i < array.Length; i++)
		{
			System.Security.Cryptography.SymmetricAlgorithm symmetricAlgorithm = array[i];
			num += symmetricAlgorithm.KeySize;
			// Each member is forced to ECB with no padding. Padding and chaining, if any, are then
			// left to the cascade and not to each stage.
			symmetricAlgorithm.Mode = System.Security.Cryptography.CipherMode.ECB;
			symmetricAlgorithm.Padding = System.Security.Cryptography.PaddingMode.None;
		}
		// Only one block size is legal: the last algorithm's, with a step of 0.
		BlockSizeValue = algorithms[algorithms.Length - 1].BlockSize;
		LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[]
		{
			new System.Security.Cryptography.KeySizes(BlockSizeValue, BlockSizeValue, 0)
		};
		// KeySizeValue and LegalKeySizesValue both use the summed size, so a key of any other
		// length is outside the legal range.
		KeySizeValue = num;
		LegalKeySizesValue = new System.Security.Cryptography.KeySizes[]
		{
			new System.Security.Cryptography.KeySizes(num, num, 0)
		};
		firstBlockSize = algorithms[0].BlockSize;
		// The cascade object itself also reports ECB and no padding, matching its members.
		Mode = System.Security.Cryptography.CipherMode.ECB;
		Padding = System.Security.Cryptography.PaddingMode.None;
	}

	public override byte[] IV
	{
		get
		{
			return base.IV;
		}
		// Stores a copy, so later changes to the caller's array do not alter the IV. A null value
		// throws NullReferenceException from Clone. The getter is left to the base class.
		set
		{
			IVValue = (byte[])value.Clone();
		}
	}

	public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
	{
		return CreateTransform(key, iv, false);
	}

	public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
	{
		return CreateTransform(key, iv, true);
	}

	/// <summary>
	/// Neither a key nor an IV can be generated. Callers must pass both to CreateEncryptor(key, iv)
	/// or CreateDecryptor(key, iv), or set them before any base member that would generate them.
	/// </summary>
	public override void GenerateIV()
	{
		throw new System.NotSupportedException();
	}

	public override void GenerateKey()
	{
		throw new System.NotSupportedException();
	}
}
internal sealed class ByteTableSeed : CipherBase
{
	/// <summary>
	/// Fills three tables from the ASCII bytes of the seed. The first table uses the bytes in
	/// order, the second the reversed bytes, and the third the bytes in order again.
	/// </summary>
	internal ByteTableSeed(string seed) : base(seed)
	{
		// ASCII encoding turns each character above 127 into '?'. The loop indexes the seed bytes
		// up to the first table's length, so a seed shorter than the table throws
		// IndexOutOfRangeException.
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(seed);
		byte[] array = System.Text.Encoding.ASCII.GetBytes(seed);
		// The reversed copy pairs table position i with seed byte Length-1-i. That only lines up
		// with the table when both have the same length.
		System.Array.Reverse(array, 0, array.Length);
		for (int i = 0; i < this.GetFirstTable().Length; i++)
		{
			// Integer division truncated to a byte. A matrix value of 200 and the seed byte 'A'
			// (65) give 3. A seed byte of 0 throws DivideByZeroException.
			this.GetFirstTable()[i] = (byte)(CryptoTables.KeyMatrix[0, i] / (int)bytes[i]);
			// The second table is XORed with the reversed bytes, and the third table below is ORed
			// with the forward bytes.
			this.GetSecondTable()[i] = (byte)((int)CryptoTables.KeyMatrix[1, i] ^ array[i]);
			this.GetThirdTable()[i] = (byte)((int)CryptoTables.KeyMatrix[2, i] | (int)bytes[i]);
		}
	}
}
internal sealed class WatermarkItemList : GalnoRas.Watermark.Common.ReadOnlyListBase<DimensionValidatorBase>
{
	/// <summary>
	/// Copies the items in order and silently drops nulls. For example, (a, null, b) gives a list
	/// of two. A null params array throws NullReferenceException.
	/// </summary>
	public WatermarkItemList(params DimensionValidatorBase[] items)
	{
		DimensionValidatorBase[] array = items;
		for (int i = 0; i < array.Length; i++)
		{
			DimensionValidatorBase item = array[i];
			if (item != null)
			{
				this.GetItems().Add(item);
			}
		}
	}
}
internal sealed class SlideSetFactory : PresentationContentSearch
{
	/// <summary>
	/// Returns a fresh PresentationBackgroundSearch on every call, so the base search walks slides
	/// through that provider. Nothing is cached.
	/// </summary>
	protected override SearchProvider<GalnoRas.Watermark.Contents.Presentation.PresentationBaseSlide> GetSlideType()
	{
		return new PresentationBackgroundSearch();
	}
}
internal sealed class ValuePair
{
	private readonly bool flag;

	private readonly LargeNumber first;

	private readonly LargeNumber second;

	/// <summary>
	/// Both numbers are required. first is checked before second, so when both are null the
	/// exception names the first argument. The fields are set only after both checks pass.
	/// </summary>
	public ValuePair(bool flag, LargeNumber first, LargeNumber second)
	{
		if (first == null)
		{
			throw new System.ArgumentNullException(StringLookup.GetString(1145204115));
		}
		if (second != null)
		{
			this.flag = flag;
			this.first = first;
			this.second = second;
			return;
		}
		throw new System.ArgumentNullException(StringLookup.GetString(1145204097));
	}
}
internal sealed partial class DispatchTable
{
	/// <summary>
	/// Created empty and cleared in the constructor. No code shown here adds to it.
	/// </summary>
	private readonly System.Collections.Generic.List<int> indexes;

	/// <summary>
	/// The order of the ten registered components matters, because the constructor picks them by
	/// index.
	/// </summary>
	internal static readonly System.Collections.Generic.List<CipherBase> Components;

	private System.Collections.Generic.Dictionary<byte, CipherBase> tables;

	/// <summary>
	/// Static, yet rewritten by every construction from the current Components count.
	/// </summary>
	private static int componentCount;

	/// <summary>
	/// Each component is built once per process from its own looked-up string. Instances then
	/// derive seed-specific copies through CreateFor.
	/// </summary>
	static DispatchTable()
	{
		DispatchTable.Components = new System.Collections.Generic.List<CipherBase>();
		DispatchTable.Components.Add(new KeyTableB(StringLookup.GetString(1145206593)));
		DispatchTable.Components.Add(new CipherStageA(StringLookup.GetString(1145206695)));
		DispatchTable.Components.Add(new CipherStageB(StringLookup.GetString(1145194730)));
		DispatchTable.Components.Add(new XorAddMaskBuilder(StringLookup.GetString(1145194717)));
		DispatchTable.Components.Add(new AndOrMaskBuilder(StringLookup.GetString(1145195313)));
		DispatchTable.Components.Add(new ByteTableSeed(StringLookup.GetString(1145206747)));
		DispatchTable.Components.Add(new KeyedCipher(StringLookup.GetString(1145195301)));
		DispatchTable.Components.Add(new KeyTableA(StringLookup.GetString(1145195288)));
		DispatchTable.Components.Add(new KeyTableC(StringLookup.GetString(1145195274)));
		DispatchTable.Components.Add(new CipherStageC(StringLookup.GetString(1145194957)));
	}

	/// <summary>
	/// Runs one step per seed character, using matrix column num. KeyMatrix must therefore have at
	/// least seed.Length columns. Each step adds one table entry keyed by a byte from matrix row 2.
	/// </summary>
	private DispatchTable(string seed)
	{
		this.indexes = new System.Collections.Generic.List<int>();
		this.indexes.Clear();
		DispatchTable.componentCount = DispatchTable.Components.Count;
		// The table is installed through ActiveTable before the loop, and each step reads it back
		// with ActiveTable().
		this.ActiveTable(new System.Collections.Generic.Dictionary<byte, CipherBase>());
		int length = seed.Length;
		int num = 0;
		while (num < length)
		{
			int num2 = (int)CryptoTables.KeyMatrix[0, num];
			int num3 = (int)CryptoTables.KeyMatrix[1, num];
			// Absolute difference of the two matrix values. For example, 20 and 13 give 7, and 13
			// and 20 also give 7.
			int num4 = (num3 > num2) ? (num3 - num2) : (num2 - num3);
			// num4 & (num4 - 1) clears the lowest set bit, so num4 & ~that isolates it. The test
			// is therefore true exactly when num4 is odd. For 7: 7&6=6, 7&~6=1, so the branch is
			// taken. For 6: 6&5=4, 6&~4=2, so it goes to else. A difference of 0 also goes to
			// else.
			if ((num4 & ~(num4 & num4 - 1)) == 1)
			{
				// Odd differences index forward. With ten components, 7 gives 7 and 13 gives 3.
				// The result then passes through ActiveTable(int), and its return value, not the
				// raw number, selects the component.
				num4 %= DispatchTable.componentCount;
				num4 = this.ActiveTable(num4);
				CipherBase component = DispatchTable.Components[num4];
				// Dictionary.Add throws ArgumentException if two columns give the same byte key.
				// Every table built from the same seed gets entries made by CreateFor with that
				// seed.
				this.ActiveTable().Add((byte)CryptoTables.KeyMatrix[2, num], component.CreateFor(seed));
			}
			else
			{
				// Even differences index from the other end. With ten components, 4 gives 9-4=5
				// and 0 gives 9. This mirrors the odd branch within the range 0 to 9.
				num4 = 9 - num4 % DispatchTable.componentCount;
				num4 = this.ActiveTable(num4);
				CipherBase component = DispatchTable.Components[num4];
				this.ActiveTable().Add((byte)CryptoTables.KeyMatrix[2, num], component.CreateFor(seed));
			}
			num++;
		}
	}
}
internal static class NameCodeMap
{
	/// <summary>
	/// Looked-up names mapped to Code values. Values need not be unique: 157 is listed under two
	/// names.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, Code> codes;

	/// <summary>
	/// Built once at type initialization. If two lookups return the same string, Add throws and the
	/// type fails to initialize. The Code values are added in no numeric order.
	/// </summary>
	static NameCodeMap()
	{
		NameCodeMap.codes = new System.Collections.Generic.Dictionary<string, Code>();
		NameCodeMap.codes.Add(StringLookup.GetString(1145193751), (Code)0L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193729), (Code)1L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193738), (Code)2L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193847), (Code)174L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193825), (Code)3L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193835), (Code)4L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193812), (Code)5L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193793), (Code)6L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193803), (Code)7L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193909), (Code)8L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193919), (Code)10L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193897), (Code)65L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193874), (Code)109L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193885), (Code)110L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193860), (Code)116L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193870), (Code)117L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193977), (Code)118L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193955), (Code)119L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193965), (Code)120L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193941), (Code)121L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193948), (Code)125L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193926), (Code)122L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193522), (Code)123L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193532), (Code)124L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193510), (Code)126L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193491), (Code)127L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193501), (Code)128L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193480), (Code)129L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193584), (Code)130L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193597), (Code)131L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193572), (Code)132L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193553), (Code)133L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193562), (Code)134L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193543), (Code)135L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193649), (Code)136L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193657), (Code)137L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193634), (Code)139L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193645), (Code)138L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193620), (Code)140L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193631), (Code)141L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193609), (Code)142L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193712), (Code)143L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193699), (Code)144L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193706), (Code)145L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193685), (Code)146L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193695), (Code)147L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193672), (Code)148L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194292), (Code)149L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194302), (Code)150L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194285), (Code)151L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194260), (Code)152L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194270), (Code)153L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194248), (Code)154L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194354), (Code)155L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194367), (Code)11L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194345), (Code)12L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194322), (Code)13L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194335), (Code)14L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194312), (Code)15L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194418), (Code)16L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194400), (Code)9L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194410), (Code)162L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194391), (Code)67L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194369), (Code)84L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194378), (Code)85L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194487), (Code)115L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194465), (Code)105L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194475), (Code)158L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194452), (Code)163L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194462), (Code)168L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194444), (Code)17L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194038), (Code)18L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194016), (Code)19L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194029), (Code)20L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194006), (Code)21L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193984), (Code)22L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193997), (Code)64L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194103), (Code)113L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194081), (Code)80L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194090), (Code)81L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194071), (Code)82L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194048), (Code)83L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194061), (Code)23L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194167), (Code)28L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194144), (Code)68L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194154), (Code)93L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194133), (Code)94L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194143), (Code)104L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194121), (Code)24L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194227), (Code)25L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194237), (Code)26L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194214), (Code)27L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194194), (Code)161L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194207), (Code)29L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145194185), (Code)30L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192754), (Code)31L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192764), (Code)32L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192745), (Code)33L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192723), (Code)34L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192733), (Code)35L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192711), (Code)178L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192816), (Code)36L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192826), (Code)177L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192804), (Code)37L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192814), (Code)175L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192793), (Code)38L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192771), (Code)170L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192781), (Code)60L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192886), (Code)61L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192864), (Code)172L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192874), (Code)62L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192852), (Code)173L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192862), (Code)63L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192840), (Code)66L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192949), (Code)69L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192959), (Code)56L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192937), (Code)169L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192914), (Code)86L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192924), (Code)166L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192905), (Code)87L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192499), (Code)88L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192509), (Code)89L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192487), (Code)156L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192465), (Code)90L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192475), (Code)91L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192453), (Code)92L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192463), (Code)97L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192569), (Code)108L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192547), (Code)111L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192557), (Code)112L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192535), (Code)159L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192513), (Code)165L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192523), (Code)157L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192626), (Code)40L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192636), (Code)180L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192614), (Code)181L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192592), (Code)182L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192603), (Code)39L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192581), (Code)114L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192591), (Code)41L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192697), (Code)157L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192674), (Code)183L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192685), (Code)184L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192663), (Code)185L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192640), (Code)42L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192650), (Code)43L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193268), (Code)160L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193278), (Code)179L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193256), (Code)44L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193234), (Code)45L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193244), (Code)176L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193225), (Code)46L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193330), (Code)95L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193340), (Code)96L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193318), (Code)106L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193296), (Code)107L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193308), (Code)47L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193286), (Code)167L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193392), (Code)48L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193402), (Code)49L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193383), (Code)50L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193361), (Code)51L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193371), (Code)52L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193349), (Code)53L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193359), (Code)54L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193465), (Code)55L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193443), (Code)71L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193452), (Code)72L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193433), (Code)74L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193410), (Code)75L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193423), (Code)76L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193016), (Code)57L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192995), (Code)58L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193005), (Code)59L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192983), (Code)164L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192961), (Code)70L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145192971), (Code)77L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193077), (Code)171L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193086), (Code)78L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193064), (Code)79L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193042), (Code)98L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193052), (Code)99L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193030), (Code)101L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193136), (Code)102L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193149), (Code)103L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145204364), (Code)100L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193127), (Code)73L);
		NameCodeMap.codes.Add(StringLookup.GetString(1145193105), (Code)187L);
	}
}
internal sealed class EnumWrapper : ValueHolderBase
{
	private enum FallbackEnum
	{
		Value
	}

	/// <summary>
	/// Never null after construction: a null argument is replaced by FallbackEnum.Value.
	/// </summary>
	private System.Enum value;

	public EnumWrapper(System.Enum value) : base()
	{
		this.value = value ?? ((System.Enum)EnumWrapper.FallbackEnum.Value);
	}
}
internal sealed partial class ParameterSet
{
	private PartKind kind;

	private string name;

	private string text;

	private AccessMode access;

	/// <summary>
	/// Gives access the default AccessMode value. The other constructor chains here first, so
	/// access is set before kind, name and text.
	/// </summary>
	public ParameterSet()
	{
		this.Assign(default(AccessMode));
	}

	/// <summary>
	/// Overload resolution on the argument types picks which Assign runs for kind and for name.
	/// text goes through the separate AssignText.
	/// </summary>
	public ParameterSet(PartKind kind, string name, string text) : this()
	{
		this.Assign(kind);
		this.Assign(name);
		this.AssignText(text);
	}
}
internal sealed class FileInfoSource : FileSource
{
	private readonly System.IO.FileInfo file;

	public FileInfoSource(System.IO.FileInfo file)
	{
		this.file = file;
	}
}
internal sealed class SlideSource : PageItemBase
{
	private readonly GalnoRas.Watermark.Contents.Presentation.PresentationBaseSlide slide;

	public SlideSource(GalnoRas.Watermark.Contents.Presentation.PresentationBaseSlide slide)
	{
		this.slide = slide;
	}
}
/// <summary>
/// The fields are protected, for subclasses that walk the document layout with Cursor and
/// Collector.
/// </summary>
internal class WordLayoutProcessor
{
	protected GalnoRas.Watermark.Contents.WordProcessing.WordProcessingContent Content;

	protected LayoutCursor Cursor;

	protected int Position;

	protected ZenbeMex.Layout.LayoutCollector Collector;

	/// <summary>
	/// Highest page number requested. It starts at 0, so an empty list or one with only negative
	/// numbers leaves it at 0.
	/// </summary>
	protected int MaxIndex;

	/// <summary>
	/// Keys are the requested page numbers. Each starts out false.
	/// </summary>
	protected System.Collections.Generic.Dictionary<int, bool> PageFlags;

	protected WatermarkItemList Items;

	protected WatermarkOptions2 Options;

	protected GalnoRas.Watermark.Watermark WatermarkTarget;

	/// <summary>
	/// Builds a LayoutCollector over the content's document and a cursor starting at -1, before the
	/// first position. A null pageNumbers array throws NullReferenceException.
	/// </summary>
	public WordLayoutProcessor(GalnoRas.Watermark.Watermark watermark, GalnoRas.Watermark.Contents.WordProcessing.WordProcessingContent content, WatermarkItemList items, WatermarkOptions2 options, int[] pageNumbers)
	{
		this.WatermarkTarget = watermark;
		this.Content = content;
		this.Items = items;
		this.Options = options;
		this.Collector = new ZenbeMex.Layout.LayoutCollector(content.GetDocument());
		this.Cursor = new LayoutCursor(this.Collector, -1);
		this.PageFlags = new System.Collections.Generic.Dictionary<int, bool>();
		for (int i = 0; i < pageNumbers.Length; i++)
		{
			int num = pageNumbers[i];
			// The indexer overwrites instead of throwing, so repeated page numbers collapse. For
			// example, [3, 1, 3] gives the keys {3, 1} with MaxIndex 3.
			this.PageFlags[num] = false;
			if (this.MaxIndex < num)
			{
				this.MaxIndex = num;
			}
		}
	}
}
/// <summary>
/// Holds writes in BufferStream and passes nothing to target until Close. The stream is write-only.
/// </summary>
internal sealed class ForwardingStream : StreamBase
{
	private readonly System.IO.Stream target;

	public ForwardingStream(System.IO.Stream target) : base()
	{
		this.target = target;
	}

	/// <summary>
	/// Only the buffer is written to. The target sees no data until Close.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		this.BufferStream.Write(buffer, offset, count);
	}

	public override bool CanRead
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Copies the whole buffer into target, then closes both. When target is null or the buffer
	/// cannot seek or read, the buffered data is discarded and only the buffer and base are closed.
	/// </summary>
	public override void Close()
	{
		if (this.target != null && this.BufferStream.CanSeek && this.BufferStream.CanRead)
		{
			// Rewinds the buffer first, because writing left its position at the end and a read
			// from there would return nothing.
			this.BufferStream.Seek(0L, System.IO.SeekOrigin.Begin);
			// Copies in 16 KB chunks until Read returns 0. For example, 40000 bytes go across as
			// 16384, 16384 and 7232.
			byte[] array = new byte[16384];
			int num;
			while ((num = this.BufferStream.Read(array, 0, array.Length)) > 0)
			{
				this.target.Write(array, 0, num);
			}
			// Flushes and closes the target. After Close the caller's stream can no longer be
			// used.
			this.target.Flush();
			this.target.Close();
		}
		this.BufferStream.Close();
		base.Close();
	}
}
internal sealed class LongWrapper : ValueHolderBase
{
	private long value;

	public LongWrapper(long value) : base()
	{
		this.value = value;
	}
}
internal sealed partial class StreamHolder : System.IDisposable
{
	/// <summary>
	/// Set true by the parameterless constructor, whose MemoryStream this holder creates itself.
	/// </summary>
	private readonly bool isOwned;

	/// <summary>
	/// Start position within the stream. It is 0 for the in-memory case.
	/// </summary>
	private readonly long offset;

	private string fileName;

	private bool disposed;

	private System.IO.Stream stream;

	/// <summary>
	/// Starts with an empty MemoryStream of capacity 0, which grows as data is written.
	/// </summary>
	public StreamHolder()
	{
		this.SetStream(new System.IO.MemoryStream(0));
		this.isOwned = true;
		this.offset = 0L;
	}

	/// <summary>
	/// Disposes through DisposeCore(true), then suppresses finalization so the finalizer does not
	/// repeat the cleanup.
	/// </summary>
	public void Dispose()
	{
		this.DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}
}
internal static partial class CipherDefaults
{
	private static DisposableSession session;

	/// <summary>
	/// Fixed exponent 65537 (2^16 + 1), paired with modulus.
	/// </summary>
	private static readonly LargeNumber exponent = LargeNumber.FromValue(65537uL);

	/// <summary>
	/// Static initializers run in textual order, so exponent is ready before LoadModulus runs. An
	/// exception there surfaces as a TypeInitializationException on first use of the class.
	/// </summary>
	private static readonly byte[] modulus = LoadModulus();

	/// <summary>
	/// Lock object shared by the whole process. session and initialized are static too, so all
	/// callers share one state.
	/// </summary>
	private static readonly object syncRoot = new object();

	private static bool initialized;
}
internal sealed class PathResolver
{
	/// <summary>
	/// Mutable holder for a single path string.
	/// </summary>
	private sealed class PathHolder
	{
		public string Path;
	}

	private readonly WebRequestHolder request;

	private readonly string path;

	/// <summary>
	/// The path is read from the request's URI once, here. Later changes to the request do not
	/// update it.
	/// </summary>
	public PathResolver(WebRequestHolder request)
	{
		this.request = request;
		this.path = request.GetUri().GetPath();
	}
}
internal sealed class PreviewRenderer4 : PreviewRendererBase
{
	private readonly Aspose.Slides.Presentation presentation;

	private readonly SelneNo.ImageOptionsBase imageOptions;

	private readonly uint resolution;

	/// <summary>
	/// Picks the image options from the preview format before the resolution. An unsupported format
	/// throws even when the options are presentation-specific.
	/// </summary>
	public PreviewRenderer4(GalnoRas.Watermark.Options.PreviewOptions options, Aspose.Slides.Presentation presentation) : base(options)
	{
		this.presentation = presentation;
		switch (options.PreviewFormat)
		{
		case GalnoRas.Watermark.Options.PreviewOptions.PreviewFormats.BMP:
			this.imageOptions = new SelneNo.ImageOptions.BmpOptions();
			break;
		case GalnoRas.Watermark.Options.PreviewOptions.PreviewFormats.PNG:
			this.imageOptions = new SelneNo.ImageOptions.PngOptions();
			break;
		case GalnoRas.Watermark.Options.PreviewOptions.PreviewFormats.JPEG:
			this.imageOptions = new SelneNo.ImageOptions.JpegOptions();
			break;
		default:
			throw new System.ArgumentOutOfRangeException();
		}
		// Only PresentationPreviewOptions carries its own resolution. Any other options type falls
		// back to 300.
		GalnoRas.Watermark.Options.Presentation.PresentationPreviewOptions presentationPreviewOptions = options as GalnoRas.Watermark.Options.Presentation.PresentationPreviewOptions;
		if (presentationPreviewOptions != null)
		{
			this.resolution = presentationPreviewOptions.Resolution;
			return;
		}
		this.resolution = 300u;
	}
}
internal sealed class BinaryImageGrid
{
	private readonly byte[,] cells;

	private readonly byte size;

	/// <summary>
	/// Changes the caller's image in place: it is resized to size by size and binarized before its
	/// pixels are read. Because size is a byte, the grid is at most 255 by 255.
	/// </summary>
	internal BinaryImageGrid(SelneNo.RasterImage image, byte size)
	{
		this.size = size;
		image.Resize((int)size, (int)size, SelneNo.ResizeType.BilinearResample);
		// Otsu binarization leaves each pixel black or white. The single red channel is then
		// enough to tell them apart.
		image.BinarizeOtsu();
		SelneNo.Color[] array = image.LoadPixels(image.Bounds);
		this.cells = new byte[(int)size, (int)size];
		for (int i = 0; i < array.Length; i++)
		{
			// Pixels arrive row by row. With size 8, i=19 goes to row 2, column 3. Integer
			// division makes R=255 give 1 and any other value give 0.
			this.cells[i / (int)size, i % (int)size] = (byte)((int)array[i].R / 255);
		}
	}
}
internal sealed class ByteArrayPair
{
	internal byte[] First;

	internal byte[] Second;

	/// <summary>
	/// Keeps both arrays by reference without copying.
	/// </summary>
	internal ByteArrayPair(byte[] first, byte[] second)
	{
		this.First = first;
		this.Second = second;
	}
}
/// <summary>
/// Holds the file type and ready flag that the subclass's LoadContentCore is expected to set
/// through SetFileType and SetReady. The holder passed to SaveContent is kept in disposer.
/// </summary>
internal abstract class ContentLoader<TContent> : IContentLoader where TContent : GalnoRas.Watermark.Contents.Content
{
	private GalnoRas.Watermark.Common.FileType fileType;

	private bool isReady;

	private StreamHolder disposer;

	public bool IsSupported
	{
		get
		{
			// Unknown is the only unsupported state. SaveContent resets to it, so a loader reports
			// unsupported after saving.
			return this.GetFileType() != GalnoRas.Watermark.Common.FileType.Unknown;
		}
	}

	public FileFormatInfo2 DocumentInfo
	{
		get
		{
			// Combines the file format mapped from the current file type with the ready flag, both
			// read at the time of the call.
			GalnoRas.Watermark.Internal.FileFormat fileFormat = this.GetFileType().ToFileFormat();
			return new FileFormatInfo2(fileFormat, this.IsReady());
		}
	}

	protected abstract TContent LoadContentCore(GalnoRas.Watermark.Options.LoadOptions loadOptions, GalnoRas.Watermark.WatermarkerSettings settings);

	public GalnoRas.Watermark.Common.FileType GetFileType()
	{
		return this.fileType;
	}

	protected void SetFileType(GalnoRas.Watermark.Common.FileType fileType)
	{
		this.fileType = fileType;
	}

	public bool IsReady()
	{
		return this.isReady;
	}

	protected void SetReady(bool ready)
	{
		this.isReady = ready;
	}

	public System.Type ContentType
	{
		get
		{
			return typeof(TContent);
		}
	}

	protected StreamHolder GetDisposer()
	{
		return this.disposer;
	}

	private void SetDisposer(StreamHolder holder)
	{
		this.disposer = holder;
	}

	/// <summary>
	/// Delegates straight to LoadContentCore. Overrides can add work around it.
	/// </summary>
	public virtual GalnoRas.Watermark.Contents.Content LoadContent(GalnoRas.Watermark.Options.LoadOptions loadOptions, GalnoRas.Watermark.WatermarkerSettings settings)
	{
		return this.LoadContentCore(loadOptions, settings);
	}

	/// <summary>
	/// Stores the holder, calls its Prepare, then resets the type to Unknown and ready to false.
	/// After this call IsSupported and DocumentInfo report an empty state until the values are set
	/// again.
	/// </summary>
	public virtual void SaveContent(StreamHolder holder)
	{
		this.SetDisposer(holder);
		this.GetDisposer().Prepare();
		this.SetFileType(GalnoRas.Watermark.Common.FileType.Unknown);
		this.SetReady(false);
	}
}
