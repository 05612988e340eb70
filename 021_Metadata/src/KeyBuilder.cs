/*
 * Builds a key string and a key byte array from character codecs: the constructor assigns a codec
 * to each key-table column, chosen from the difference of two table rows, and BuildResult stores
 * both derived values on one KeyResult.
 */
using System.Collections.Generic;

internal sealed partial class KeyBuilder
{
	internal static readonly List<CharDecoderBase> Codecs = new List<CharDecoderBase>()
	{
		new MaskedString(StringTable.GetTagName(-510268465)),
		new ByteMatrixCodec(StringTable.GetTagName(-510268495)),
		new XorTextDecoder(StringTable.GetTagName(-510275468)),
		new CharTableDecoder(StringTable.GetTagName(-510275509)),
		new LookupCodec(StringTable.GetTagName(-510275489)),
		new Decoder2(StringTable.GetTagName(-510268603)),
		new CodecGm(StringTable.GetTagName(-510275533)),
		new KeyedCharDecoder(StringTable.GetTagName(-510275578)),
		new CodecXr(StringTable.GetTagName(-510275564)),
		new MaskedTextCodec(StringTable.GetTagName(-510275237)),
	};

	private Dictionary<byte, CharDecoderBase> encoders;
	private static int codecCount;
	private readonly List<int> usedIndices;

	private KeyBuilder(string source)
	{
		this.usedIndices = new List<int>();
		this.usedIndices.Clear();
		codecCount = KeyBuilder.Codecs.Count;

		int mod;
		int column;
		int first;
		int second;
		CharDecoderBase key;
		int length = source.Length;
		this.SetEncoders(new Dictionary<byte, CharDecoderBase>());
		for (column = 0; column < length; column++)
		{
			first = KeyTables.tables[0, column];
			second = KeyTables.tables[1, column];
			// Absolute difference of the two table rows; for example, 7 and 3 give 4.
			mod = second > first ? second - first : first - second;
			// Isolates the lowest set bit, which equals 1 only for odd differences: 13 picks 13 %
			// 10 = 3, and the even 4 picks 9 - 4 = 5.
			if ((mod & ~(mod & (mod - 1))) == 1)
			{
				mod %= KeyBuilder.codecCount;
				mod = GetFreeIndex(mod);
				key = KeyBuilder.Codecs[mod];
				// Add throws if a row-2 byte repeats.
				this.GetEncoders().Add(KeyTables.tables[2, column], key.Create(source));
			}
			else
			{
				mod = 9 - mod % KeyBuilder.codecCount;
				mod = GetFreeIndex(mod);
				key = KeyBuilder.Codecs[mod];
				this.GetEncoders().Add(KeyTables.tables[2, column], key.Create(source));
			}
		}
	}

	internal Dictionary<byte, CharDecoderBase> GetEncoders()
	{
		return this.encoders;
	}

	internal void SetEncoders(Dictionary<byte, CharDecoderBase> value)
	{
		this.encoders = value;
	}

	/// <summary>
	/// Get hash function number
	/// </summary>
	/// <param name="start"> Precalculated hash function number</param>
	/// <returns> Hash function number</returns>
	private int GetFreeIndex(int start)
	{
		// Probes upward from start, wrapping to 0 once; if every index is taken it falls back to
		// start, so repeats occur only after all codecs are used.
		int index = start;
		int wraps = 0;
		while (this.usedIndices.Contains(index))
		{
			index++;

			if (index >= KeyBuilder.codecCount)
			{
				index = 0;
				if (wraps != 0)
				{
					index = start;
					break;
				}

				wraps++;
			}
		}

		this.usedIndices.Add(index);
		return index;
	}

	private string BuildKeyString(string source, int maxLength)
	{
		string result = string.Empty;
		string decrypted;
		CharDecoderBase instance;
		foreach (byte key in this.GetEncoders().Keys)
		{
			instance = this.GetEncoders()[key];
			decrypted = instance.Create(source);
			while (!string.IsNullOrEmpty(decrypted))
			{
				// Each produced string must split into whole blocks of GetBlockLength, or
				// Substring throws; blocks already present anywhere in result are skipped.
				string encrypted = decrypted.Substring(0, instance.GetBlockLength());
				if (!result.Contains(encrypted))
				{
					result += encrypted;
				}

				decrypted = decrypted.Remove(0, instance.GetBlockLength());
			}
		}

		// Trims to maxLength, dropping the first character at even lengths and the last at odd
		// ones: 7 becomes 6, then 5.
		for (; result.Length > maxLength; result = result.Length % 2 == 0 ? result.Remove(0, 1) : result.Remove(result.Length - 1, 1)) ;
		return result;
	}

	private byte[] BuildKeyBytes(string source, int length)
	{
		int beginIndex;
		int position = 0;
		beginIndex = 0;
		byte[] bytes = new byte[length];

		do
		{
			CharDecoderBase key;
			foreach (byte nextKey in this.GetEncoders().Keys)
			{
				key = this.GetEncoders()[nextKey];
				bytes[position] = key.DecodeFirstChar(source, beginIndex);
				bytes[position + 1] = key.DecodeSecondChar(source, beginIndex);
				beginIndex++;
				// The begin index wraps to 0 on reaching source.Length - 1, so the final character
				// never starts a pair.
				beginIndex = beginIndex < source.Length - 1 ? beginIndex : 0;
				position += 2;

				// Stops before an incomplete pair, so for an odd length such as 5 the last byte
				// stays zero.
				if (position >= length - 1)
					break;
			}
		}
		while (position < length - 1);

		return bytes;
	}

	internal KeyResult BuildResult()
	{
		KeyResult result = new KeyResult();
		result.SetValue(this.BuildKeyString(KeyTables.KeySource, KeyTables.KeyLength));
		// target is the same object, so the string and the bytes are both set on one KeyResult.
		KeyResult target = result;
		target.SetValue(this.BuildKeyBytes(KeyTables.KeySource, KeyTables.BytesLength));
		return result;
	}

	internal static KeyResult Create()
	{
		KeyBuilder builder = new KeyBuilder();
		return builder.BuildResult();
	}
}
