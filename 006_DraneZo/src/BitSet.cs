using System;
using System.Collections.Generic;

internal sealed partial class BitSet : System.ICloneable
{
	protected internal ulong[] words;

	public BitSet(ulong[] _Bits)
	{
		this.words = _Bits;
	}

	/// <summary>
	/// Creates a BitSet using the values in the given list </summary>
	/// <param name="_List"> List containing the values for the bit set </param>
	public BitSet(IList<int> _List) : this(64)
	{
		for (int i = 0; i < _List.Count; i++)
		{
			int bit = _List[i];
			this.Set(bit);
		}
	}

	public BitSet(int bits)
	{
		// Rounds up to whole 64-bit words: 1 to 64 bits give one word, 65 gives two. A count of 0
		// also gives one word, since -1 >> 6 is -1.
		this.words = new ulong[((bits - 1) >> 6) + 1];
	}

	protected internal static readonly int IndexMask = 0x3f;

	/// <summary>
	/// Set bits. </summary>
	/// <param name="_Bit"> Bit </param>
	/// <returns> BitSet </returns>
	public static BitSet Of(int _Bit)
	{
		BitSet bitSet = new BitSet(_Bit + 1);
		bitSet.Set(_Bit);

		return bitSet;
	}

	/// <summary>
	/// Set bits. </summary>
	/// <param name="_Bit1"> Bit 1 </param>
	/// <param name="_Bit2"> Bit 2 </param>
	/// <returns> BitSet </returns>
	public static BitSet Of(int _Bit1, int _Bit2)
	{
		BitSet bitSet = new BitSet(Math.Max(_Bit1, _Bit2) + 1);
		bitSet.Set(_Bit1);
		bitSet.Set(_Bit2);
		return bitSet;
	}

	/// <summary>
	/// Set bits. </summary>
	/// <param name="_Bit1"> Bit 1 </param>
	/// <param name="_Bit2"> Bit 2 </param>
	/// <param name="_Bit3"> Bit 3 </param>
	/// <returns> BitSet </returns>
	public static BitSet Of(int _Bit1, int _Bit2, int _Bit3)
	{
		// Uses the parameterless constructor, not a size taken from the largest bit, so each Set
		// grows the array as needed.
		BitSet bitSet = new BitSet();
		bitSet.Set(_Bit1);
		bitSet.Set(_Bit2);
		bitSet.Set(_Bit3);
		return bitSet;
	}

	/// <summary>
	/// Set bits. </summary>
	/// <param name="_Bit1"> Bit 1 </param>
	/// <param name="_Bit2"> Bit 2 </param>
	/// <param name="_Bit3"> Bit 3 </param>
	/// <param name="_Bit4"> Bit 4 </param>
	/// <returns> BitSet </returns>
	public static BitSet Of(int _Bit1, int _Bit2, int _Bit3, int _Bit4)
	{
		BitSet bitSet = new BitSet();
		bitSet.Set(_Bit1);
		bitSet.Set(_Bit2);
		bitSet.Set(_Bit3);
		bitSet.Set(_Bit4);
		return bitSet;
	}

	/// <summary>
	/// Returns the or of it self and the input . </summary>
	/// <param name="_IBit"> Bit </param>
	/// <returns> added BitSet </returns>
	public BitSet Or(BitSet _IBit)
	{
		if (_IBit == null)
		{
			return this;
		}
		// Works on a clone so this set is left unchanged. A null argument gives back this same
		// instance, not a copy.
		BitSet y = (BitSet)this.Clone();

		y.UnionWith(_IBit);

		return y;
	}

	/// <summary>
	/// Set the bit to true at position. </summary>
	/// <param name="_Bit"> Bit </param>
	public void Set(int _Bit)
	{
		BitSet thiz = this;
		int bit = _Bit;
		int wordPosition = WordIndex(bit);
		if (wordPosition >= thiz.words.Length)
		{
			thiz.Grow(bit);
		}
		// Grow has already run when needed, so wordPosition is always inside the array here. A
		// negative bit is not checked and ends in an index exception.
		thiz.words[wordPosition] |= BitMask(bit);
	}

	/// <summary>
	/// Grows the word array so that it can hold the given bit. </summary>
	/// <param name="_Bit"> Bit </param>
	public void Grow(int _Bit)
	{
		// Doubles the word count, or takes just enough words for the bit if doubling is too small,
		// so repeated Set calls grow in amortised constant time.
		ulong[] newBits = new ulong[Math.Max(this.words.Length << 1, WordsFor(_Bit))];
		Array.Copy(this.words, 0, newBits, 0, this.words.Length);
		this.words = newBits;
	}

	/// <summary>
	/// do the bitwise or with the bitset . </summary>
	/// <param name="_IBit"> bitset </param>
	public void UnionWith(BitSet _IBit)
	{
		if (_IBit == null)
		{
			return;
		}

		if (_IBit.words.Length > this.words.Length)
		{
			this.Resize(_IBit.words.Length);
		}

		// Resize has already made this set at least as long as the other, so the minimum is the
		// other set's length, and words past it keep their own bits.
		for (int i = Math.Min(this.words.Length, _IBit.words.Length) - 1; i >= 0; i--)
		{
			this.words[i] |= _IBit.words[i];
		}
	}

	/// <summary>
	/// Check if bit is empty or not. </summary>
	/// <returns> true is empty and false otherwise </returns>
	public bool IsEmpty()
	{
		for (int i = this.words.Length - 1; i >= 0; i--)
		{
			if (this.words[i] != 0L)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// copy the bit set. </summary>
	/// <returns> copy </returns>
	public object Clone()
	{
		try
		{
			BitSet result = (BitSet)this.MemberwiseClone();
			// MemberwiseClone would share the word array, so a fresh array is made here to stop
			// changes to the copy reaching the original.
			result.words = new ulong[this.words.Length];

			System.Array.Copy(this.words, 0, result.words, 0, this.words.Length);
			return result;
		}
		catch (Exception e)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580709237), e);
		}
	}

	/// <summary>
	/// Number of set bits. </summary>
	/// <returns> count </returns>
	public int Cardinality()
	{
		int numberOfCardinality = 0;
		for (int i = this.words.Length - 1; i >= 0; i--)
		{
			ulong word = this.words[i];
			if (word != 0L)
			{
				// Tests each of the 64 positions in turn, so the count is the number of one bits
				// in the word.
				for (int j = BitSet.IndexMask; j >= 0; j--)
				{
					if (((long)word & (1L << j)) != 0)
					{
						numberOfCardinality++;
					}
				}
			}
		}
		return numberOfCardinality;
	}

	/// <summary>
	/// check if bit is set at position. </summary>
	/// <param name="_Bit"> Bit </param>
	/// <returns> true if set else false </returns>
	public bool Get(int _Bit)
	{
		// Negative bits and bits past the array both read as false, so a query never grows the
		// set.
		if (_Bit < 0)
		{
			return false;
		}

		int wordPosition = WordIndex(_Bit);
		if (wordPosition >= this.words.Length)
		{
			return false;
		}

		return (this.words[wordPosition] & BitMask(_Bit)) != 0;
	}

	/// <summary>
	/// clear bits at position. </summary>
	/// <param name="_Bit"> Bit </param>
	public void Unset(int _Bit)
	{
		int wordPosition = WordIndex(_Bit);
		// Bits past the array are already clear, so nothing has to be allocated to unset them.
		if (wordPosition < this.words.Length)
		{
			this.words[wordPosition] &= ~BitMask(_Bit);
		}
	}

	/// <summary>
	/// Length of the bits. </summary>
	/// <returns> length </returns>
	public int BitCapacity()
	{
		BitSet thiz2 = this;
		int length2 = thiz2.words.Length << 6;
		return length2;
	}

	/// <summary>
	/// Size from bits array. </summary>
	/// <returns> size </returns>
	public int WordCount()
	{
		BitSet thiz2 = this;
		int size2 = thiz2.words.Length;
		return size2;
	}

	/// <summary>
	/// Array of int </summary>
	/// <returns> array of ints </returns>
	public int[] ToIndices()
	{
		int[] bitArray = new int[Cardinality()];
		int index = 0;
		// Walks every bit the capacity holds, which for example is 128 for two words, in ascending
		// order, so the indices come back sorted.
		for (int i = 0; i < this.words.Length << 6; i++)
		{
			if (Get(i))
			{
				bitArray[index++] = i;
			}
		}
		return bitArray;
	}


	/// <summary>
	/// bits array. </summary>
	/// <returns> array </returns>
	public ulong[] Words()
	{
		BitSet thiz2 = this;
		ulong[] array2 = thiz2.words;
		return array2;
	}

	/// <summary>
	/// word position. </summary>
	/// <param name="_Bit"> Bit </param>
	/// <returns> position </returns>
	private static int WordIndex(int _Bit)
	{
		int position2 = _Bit >> 6;
		return position2;
	}

	/// <summary>
	/// String value. </summary>
	/// <returns> string </returns>
	public override string ToString()
	{
		BitSet thiz2 = this;
		string toString2 = thiz2.Format(null);

		return toString2;
	}

	/// <summary>
	/// string value </summary>
	/// <param name="_Names"> Names </param>
	/// <returns> string </returns>
	public string Format(string[] _Names)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string separator = StringDecoder2.GetString(1580709144);
		bool first = false;
		sb.Append('{');
		for (int i = 0; i < this.words.Length << 6; i++)
		{
			if (this.Get(i))
			{
				// The separator is written only after something has been written, so a leading
				// separator never appears.
				if (i > 0 & first)
				{
					sb.Append(separator);
				}
				if (_Names != null)
				{
					// When names are given, every set bit must have an entry in _Names, or an
					// index exception follows.
					sb.Append(_Names[i]);
				}
				else
				{
					sb.Append(i);
				}
				first = true;
			}
		}
		sb.Append('}');
		return sb.ToString();
	}

	/// <summary>
	/// equal or not. </summary>
	/// <param name="_Obj"> Object </param>
	/// <returns> true if equal else false </returns>
	public override bool Equals(object _Obj)
	{
		if (!(_Obj is BitSet))
		{
			return false;
		}
		BitSet bitSet = (BitSet)_Obj;
		// Trailing words that are zero do not count, so sets of different capacity with the same
		// bits compare equal.
		int wordsInUse = Math.Min(this.words.Length, bitSet.words.Length);
		for (int i = 0; i < wordsInUse; i++)
		{
			if (this.words[i] != bitSet.words[i])
			{
				return false;
			}
		}
		if (this.words.Length > wordsInUse)
		{
			for (int i = wordsInUse; i < this.words.Length; i++)
			{
				if (this.words[i] != 0L)
				{
					return false;
				}
			}
		}
		else if (bitSet.words.Length > wordsInUse)
		{
			for (int i = wordsInUse; i < bitSet.words.Length; i++)
			{
				if (bitSet.words[i] != 0L)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// hash value. </summary>
	/// <returns> hash </returns>
	public override int GetHashCode()
	{
		// Zero words add nothing, so sets that Equals treats as equal share a hash.
		ulong h = 0;
		for (int i = this.words.Length - 1; i >= 0; i--)
		{
			h ^= this.words[i] * (ulong)(i + 1);
		}
		int x2 = (int)((h >> 32) ^ h);
		return x2;
	}

	/// <summary>
	/// Mask of the bit within its word. </summary>
	/// <param name="_Bit"> BIt </param>
	/// <returns> bits </returns>
	private static ulong BitMask(int _Bit)
	{
		int bitValue = _Bit & BitSet.IndexMask;
		// Only the low six bits pick the position, so bit 70 becomes mask 1 << 6 in word 1.
		return (ulong)(1L << bitValue);
	}

	/// <summary>
	/// Resizes the word array to the given length. </summary>
	/// <param name="_ByteLength"> words length </param>
	private void Resize(int _ByteLength)
	{
		ulong[] newSet = new ulong[_ByteLength];
		int len = Math.Min(_ByteLength, this.words.Length);
		System.Array.Copy(this.words, 0, newSet, 0, len);
		this.words = newSet;
	}

	/// <summary>
	/// Number of words needed to hold the given bit. </summary>
	/// <param name="other"> bit </param>
	/// <returns> words length </returns>
	private static int WordsFor(int other)
	{
		int byteLength = (other >> 6) + 1;
		return byteLength;
	}
}
