/*
 * Computes a keyed, configurable digest on a tweakable block cipher that is fed in pieces and read
 * out in one call. Initialize clears earlier settings, sorts optional parameter values into a key,
 * leading items and trailing typed items, and prepares the chain state. It then opens a message
 * block of type 0x30. Update and Write absorb bytes into that state through the shared CoreState.
 * Squeeze closes the message block, absorbs each trailing item as its own block, and derives the
 * output from counter blocks of type 63. It then calls Reset so the instance can hash again from
 * the saved initial state.
 */
using System;
using System.Collections.Generic;

internal sealed partial class CipherEngine5 : CounterModeCipher
{
	/// <summary>
	/// Holds a precomputed word array for each state and output size pair, keyed by PresetKey and
	/// filled once by the static constructor.
	/// </summary>
	private static readonly IDictionary<int, ulong[]> presets;
	private readonly byte[] singleByte = new byte[1];

	private readonly TweakableBlockCipher blockCipher;
	private readonly int digestLength;
	private          ulong[] state;
	private          ulong[] initialState;
	private          byte[] key;
	private Item[] leadingItems;
	private Item[] trailingItems;
	private readonly CoreState core;

	/// <summary>
	/// Registers each size pair once; a repeated pair would make Dictionary.Add throw and fail the
	/// type's initialization.
	/// </summary>
	static CipherEngine5()
	{
		presets = new Dictionary<int, ulong[]>();
		AddPreset(256, 128
			, new ulong[]{ 16217771249220022880UL
						 , 9817190399063458076UL
						 , 1155188648486244218UL
						 , 14769517481627992514UL
						 });
		AddPreset(256, 160
			, new ulong[]{ 1450197650740764312UL
						 , 3081844928540042640UL
						 , 15310647011875280446UL
						 , 3301952811952417661UL
						 });
		AddPreset(256, 224
			, new ulong[]{ 14270089230798940683UL
						 , 9758551101254474012UL
						 , 11082101768697755780UL
						 , 4056579644589979102UL
						 });
		AddPreset(256, 256
			, new ulong[]{ 18202890402666165321UL
						 , 3443677322885453875UL
						 , 12915131351309911055UL
						 , 7662005193972177513UL
						 });
		AddPreset(512, 128
			, new ulong[]{ 12158729379475595090UL
						 , 2204638249859346602UL
						 , 3502419045458743507UL
						 , 13617680570268287068UL
						 , 983504137758028059UL
						 , 1880512238245786339UL
						 , 11730851291495443074UL
						 , 7602827311880509485UL
						 });
		AddPreset(512, 160
			, new ulong[]{ 2934123928682216849UL
						 , 14047033351726823311UL
						 , 1684584802963255058UL
						 , 5744138295201861711UL
						 , 2444857010922934358UL
						 , 15638910433986703544UL
						 , 13325156239043941114UL
						 , 118355523173251694UL
						 });
		AddPreset(512, 224
			, new ulong[]{ 14758403053642543652UL
						 , 14674518637417806319UL
						 , 10145881904771976036UL
						 , 4146387520469897396UL
						 , 1106145742801415120UL
						 , 7455425944880474941UL
						 , 11095680972475339753UL
						 , 11397762726744039159UL
						 });
		AddPreset(512, 384
			, new ulong[]{ 11814849197074935647UL
						 , 12753905853581818532UL
						 , 11346781217370868990UL
						 , 15535391162178797018UL
						 , 2000907093792408677UL
						 , 9140007292425499655UL
						 , 6093301768906360022UL
						 , 2769176472213098488UL
						 });
		AddPreset(512, 512
			, new ulong[]{ 5261240102383538638UL
						 , 978932832955457283UL
						 , 10363226125605772238UL
						 , 11107378794354519217UL
						 , 6752626034097301424UL
						 , 16915020251879818228UL
						 , 11029617608758768931UL
						 , 12544957130904423475UL
						 });
	}

	public int GetBlockLength()
	{
		return digestLength;
	}

	/// <summary>
	/// Both sizes are in bits, and the output must be a whole number of bytes, so 384 is accepted
	/// as 48 bytes while 100 throws. The core buffer is sized to the cipher's block in bytes.
	/// </summary>
	public CipherEngine5(int stateBits, int outputBits)
	{
		if (outputBits % 8 != 0)
		{
			throw new ArgumentException("unsupported hash length: " + outputBits);
		}
		digestLength = outputBits / 8;
		blockCipher = new TweakableBlockCipher(stateBits);
		core = new CoreState(this, blockCipher.Count());
	}

	/// <summary>
	/// Rebuilds an engine of the same sizes by turning the byte counts back into bits, then copies
	/// all running state from other.
	/// </summary>
	public CipherEngine5(CipherEngine5 other) : this(other.GetStateSize() * 8, other.GetBlockLength() * 8)
	{
		this.CopyFrom(other);
	}

	private static void AddPreset(int stateBits, int outputBits, ulong[] values)
	{
		presets.Add(PresetKey(stateBits / 8, outputBits / 8), values);
	}

	/// <summary>
	/// Packs both byte counts into one int, with the output in the high 16 bits: state 256 and
	/// output 128 bits give 16 &lt;&lt; 16 | 32 = 1048608.
	/// </summary>
	private static int PresetKey(int stateBytes, int outputBytes)
	{
		return outputBytes << 16 | stateBytes;
	}

	private void CopyFrom(CipherEngine5 other)
	{
		core.CopyFrom(other.core);
		state = ArrayCopier.Copy(other.state, state);
		initialState = ArrayCopier.Copy(other.initialState, initialState);
		key = ArrayCopier.Copy(other.key, key);
		leadingItems = CopyItems(other.leadingItems, leadingItems);
		trailingItems = CopyItems(other.trailingItems, trailingItems);
	}

	/// <summary>
	/// Returns null for a null source. Otherwise target is reused only when its length matches, and
	/// the Item references are copied, so both engines share the same Item objects.
	/// </summary>
	private static Item[] CopyItems(Item[] source, Item[] target)
	{
		if (source == null)
		{
			return null;
		}
		if (target == null || target.Length != source.Length)
		{
			target = new Item[source.Length];
		}
		Array.Copy(source, 0, target, 0, target.Length);
		return target;
	}

	public CounterModeCipher Clone()
	{
		return new CipherEngine5(this);
	}

	public void Restore(CounterModeCipher other)
	{
		CipherEngine5 engine = (CipherEngine5)other; // could throw exc
		// Only an engine built with the same state size and output length may be copied in; any
		// other engine throws before a field changes.
		if (GetStateSize() != engine.GetStateSize() || digestLength != engine.digestLength)
		{
			throw new StrictCastException("attempt to reset a Sha3 Digest with a different d value");
		}
		this.CopyFrom(engine);
	}

	public int GetStateSize()
	{
		return blockCipher.Count();
	}

	/// <summary>
	/// Each call starts from scratch: state, key and items are cleared first, so a null parameters
	/// leaves no key and no items. Non-null parameters must carry a salt of at least 16 bytes.
	/// </summary>
	public void Initialize(DigestParameters parameters)
	{
		state = null;
		key = null;
		leadingItems = null;
		trailingItems = null;
		if (parameters != null)
		{
			if (parameters.GetSalt().Length < 16)
			{
				throw new ArgumentException("Salt is required to be at least 16 bytes.");
			}
			this.SetItems(parameters.GetValues());
		}
		InitializeState();
		this.BeginBlock(0x30);
	}

	/// <summary>
	/// Key 0 becomes the key. Keys below 0x30, including negative ones, go to the leading items and
	/// the rest go to the trailing items. Each group is sorted by Item's own ordering, and an empty
	/// dictionary gives empty arrays, not null.
	/// </summary>
	private void SetItems(IDictionary<int, byte[]> values)
	{
		IEnumerator<KeyValuePair<int, byte[]>> entryIterator = values.GetEnumerator();
		IList<Item> uniqueList = new List<Item>();
		IList<Item> sharedList = new List<Item>();

		while (entryIterator.MoveNext())
		{
			KeyValuePair<int, byte[]> next = entryIterator.Current;
			int itemKey = next.Key;
			byte[] value = next.Value;
			if (itemKey == 0)
			{
				key = value;
			}
			else if (itemKey < 0x30)
			{
				uniqueList.Add(new Item(itemKey, value));
			}
			else
			{
				sharedList.Add(new Item(itemKey, value));
			}
		}

		leadingItems = new Item[uniqueList.Count];
		uniqueList.CopyTo(leadingItems, 0);
		Array.Sort(leadingItems);
		trailingItems = new Item[sharedList.Count];
		sharedList.CopyTo(trailingItems, 0);
		Array.Sort(trailingItems);
	}

	/// <summary>
	/// Requires a prior Initialize, since state and initialState must both exist or Array.Copy
	/// throws. Afterwards a new message block is open, as after Initialize.
	/// </summary>
	public void Reset()
	{
		Array.Copy(initialState, 0, state, 0, state.Length);
		this.BeginBlock(0x30);
	}

	/// <summary>
	/// Absorbs one typed item as a complete block of its own: it begins with the item's type,
	/// absorbs all its bytes into state, then finishes.
	/// </summary>
	private void ProcessItem(int type, byte[] data)
	{
		this.BeginBlock(type);
		core.Absorb(data, 0, data.Length, state);
		FinishBlock();
	}

	private void BeginBlock(int type)
	{
		core.Begin(type);
	}

	private void FinishBlock()
	{
		core.Finish(state);
	}

	private void CheckInitialized()
	{
		if (core == null)
		{
			throw new ArgumentException("Sha3 digest is not initialized.");
		}
	}

	public void Update(byte value)
	{
		singleByte[0] = value;
		this.Write(singleByte, 0, 1);
	}

	public void Write(byte[] input, int offset, int length)
	{
		CheckInitialized();
		core.Absorb(input, offset, length, state);
	}

	/// <summary>
	/// The buffer must hold digestLength bytes from offset. The message block is finished before
	/// trailing items are absorbed, and output is derived only after them. With a 32-byte state and
	/// 64-byte output, blockCount is (64 + 31) / 32 = 2 and each call writes 32 bytes; a 20-byte
	/// output needs one call that writes 20.
	/// </summary>
	public int Squeeze(byte[] output, int offset)
	{
		CheckInitialized();
		if (output.Length < offset + digestLength)
		{
			throw new ProcessingBaseException("Output length is above the digest size.");
		}

		FinishBlock();

		if (trailingItems != null)
		{
			for (int i = 0; i < trailingItems.Length; i++)
			{
				Item node = trailingItems[i];
				this.ProcessItem(node.GetKey(), node.GetValue());
			}
		}

		int r = GetStateSize();
		int blockCount = (digestLength + r - 1) / r;
		for (int i = 0; i < blockCount; i++)
		{
			int partialBlock = System.Math.Min(r, digestLength - i * r);
			this.OutputBlock((ulong)i, output, offset + i * r, partialBlock);
		}

		Reset();

		return digestLength;
	}

	/// <summary>
	/// Absorbs the 8-byte counter as a type 63 block into a fresh words array, then writes length
	/// bytes from those words. A length of 20 gives (20 + 7) / 8 = 3 words: two are written whole,
	/// and the last is staged in outputBlock with only its first 4 bytes copied.
	/// </summary>
	private void OutputBlock(ulong counter, byte[] output, int offset, int length)
	{
		byte[] outputBlock = new byte[8];
		ByteConverter2.WriteUInt64(counter, outputBlock, 0);
		ulong[] words = new ulong[state.Length];
		BeginBlock(63);
		core.Absorb(outputBlock, 0, outputBlock.Length, words);
		core.Finish(words);

		int blockLength = (length + 8 - 1) / 8;
		for (int j = 0; j < blockLength; j++)
		{
			int blockXorLength = System.Math.Min(8, length - j * 8);

			if (blockXorLength == 8)
			{
				ByteConverter2.WriteUInt64(words[j], output, offset + j * 8);
			}
			else
			{
				ByteConverter2.WriteUInt64(words[j], outputBlock, 0);
				Array.Copy(outputBlock, 0, output, offset + j * 8, blockXorLength);
			}
		}
	}

	/// <summary>
	/// Builds a 32-byte header: six fixed leading bytes, bytes 6 and 7 left zero, and the given
	/// length as an 8-byte value at offset 8.
	/// </summary>
	private sealed class HeaderBuilder
	{
		private byte[] header = new byte[32];

		public HeaderBuilder(long length)
		{
			header[0] = 0x53; //magic string
			header[1] = 0x48;
			header[2] = 0x41;
			header[3] = 0x33;
			header[4] = 0x01;
			header[5] = 0x00;
			ByteConverter2.WriteUInt64((ulong)length, header, 8);
		}
	}

	private sealed partial class CoreState
	{
		private readonly CipherEngine5 owner;
		private byte[] buffer;
		private int bufferPosition;
		private ulong[] words;
		private readonly Counter counter = new Counter();

		/// <summary>
		/// The buffer holds one cipher block of bytes, and words holds the same block as 64-bit
		/// values; for example, 64 bytes give 8 words.
		/// </summary>
		public CoreState(CipherEngine5 owner, int blockSize)
		{
			this.owner = owner;
			buffer = new byte[blockSize];
			words = new ulong[buffer.Length / 8];
		}
	}

	private sealed partial class Counter
	{
		private bool first;
		private ulong[] values = new ulong[2];

		public Counter()
		{
			Reset();
		}

		public override string ToString()
		{
			return GetPosition().ToString() + ", " + GetBlockType() + ", " + IsFinal();
		}
	}

	public sealed partial class Item
	{
		private int key;
		private byte[] value;

		/// <summary>
		/// Pairs a type number with its bytes; the array is stored as given, not copied.
		/// </summary>
		public Item(int key, byte[] value)
		{
			this.key = key;
			this.value = value;
		}
	}
}
