/*
 * Wraps an array of EncodedBlock and looks blocks up by RecordType. FindFirst and FindAll scan the
 * array in order, and every typed getter is built on them. Some getters cast the first matching
 * block to a concrete type; others build a new wrapper from its IsExtended2 flag, IsChecksummed
 * flag and payload. When no block matches, most getters return null, zero or false, but
 * GetDateValue throws. Wrap turns a null array into an empty one, while the constructor stores
 * whatever array it is given.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class PropertyCollection3
{
	/// <summary>
	/// Holds the caller's array reference itself, so changes the caller makes to that array show up
	/// here.
	/// </summary>
	private readonly EncodedBlock[] items;

	internal PropertyCollection3(EncodedBlock[] values)
	{
		items = values;
	}

	/// <summary>
	/// Use Wrap instead of the constructor when the input may be null; with a null array, every
	/// lookup would fail on items.Length.
	/// </summary>
	public static PropertyCollection3 Wrap(EncodedBlock[] values)
	{
		return new PropertyCollection3(values ?? Array.Empty<EncodedBlock>());
	}

	public EncodedBlock FindFirst(RecordType identifier)
	{
		// A linear scan that returns the earliest matching block in array order, or null if there
		// is none.
		for (int i = 0; i != items.Length; i++)
		{
			if (items[i].GetKind() == identifier)
			{
				return items[i];
			}
		}
		return null;
	}

	public bool Contains(RecordType identifier)
	{
		return FindFirst(identifier) != null;
	}

	public EncodedBlock[] FindAll(RecordType identifier)
	{
		// Makes two passes, counting first and then filling, so the result is exactly the right
		// size and keeps array order. For example, kinds [20, 3, 20] searched for 20 give a count
		// of 2 and the result [items[0], items[2]].
		int i = 0;
		for (int j = 0; j < items.Length; j++)
		{
			if (items[j].GetKind() == identifier)
			{
				i++;
			}
		}
		EncodedBlock[] array = new EncodedBlock[i];
		int num = 0;
		for (int k = 0; k < items.Length; k++)
		{
			if (items[k].GetKind() == identifier)
			{
				array[num++] = items[k];
			}
		}
		return array;
	}

	public izb BuildEmbeddedFonts()
	{
		// Each kind-32 payload is decoded by dwr.apbx. The first IOException stops the loop and is
		// rethrown as a ComputeException with a message prefix, so no partial result is returned.
		EncodedBlock[] array = FindAll((RecordType)32);
		SignedBlob[] array2 = new SignedBlob[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			try
			{
				array2[i] = new SignedBlob(dwr.apbx(array[i].GetPayload()));
			}
			catch (IOException ex)
			{
				throw new ComputeException(StringTable.xjd(-301789937) + ex.Message, ex);
			}
		}
		return new izb(array2);
	}

	public ContentPayload[] GetWorksheets()
	{
		EncodedBlock[] array = FindAll((RecordType)20);
		ContentPayload[] array2 = new ContentPayload[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			// A direct cast: a kind-20 block that is not a ContentPayload raises
			// InvalidCastException.
			array2[i] = (ContentPayload)array[i];
		}
		return array2;
	}

	public ContentPayload[] FindWorksheetsByName(string formula)
	{
		ContentPayload[] array = GetWorksheets();
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i != array.Length; i++)
		{
			ContentPayload payload = array[i];
			// Matches by exact string equality, so case and every character must agree.
			if (payload.GetFirstString().Equals(formula))
			{
				arrayList.Add(payload);
			}
		}
		return (ContentPayload[])arrayList.ToArray(typeof(ContentPayload));
	}

	public long GetFirstLong()
	{
		EncodedBlock block = FindFirst((RecordType)16);
		if (block != null)
		{
			return ((IntegerRecord2)block).GetValue();
		}
		// Returns 0 when the block is missing, which cannot be told apart from a stored 0, and
		// there is no matching Has method for this kind.
		return 0L;
	}

	public bool HasDateValue()
	{
		return FindFirst((RecordType)2) != null;
	}

	public DateTime GetDateValue()
	{
		// Unlike the other getters, a missing kind-2 block throws ComputeException; call
		// HasDateValue first to avoid it.
		return ((DateTimeField)(FindFirst((RecordType)2) ?? throw new ComputeException(StringTable.xjd(-301789850)))).GetTimestamp();
	}

	public bool HasFlagThree()
	{
		return FindFirst((RecordType)3) != null;
	}

	public long GetFlagThree()
	{
		EncodedBlock block = FindFirst((RecordType)3);
		if (block != null)
		{
			return ((FourByteRecord)block).GetValue();
		}
		return 0L;
	}

	public bool HasCountRecord()
	{
		return FindFirst((RecordType)9) != null;
	}

	public long GetCountRecord()
	{
		EncodedBlock block = FindFirst((RecordType)9);
		if (block != null)
		{
			return ((UIntRecord)block).DecodeValue();
		}
		return 0L;
	}

	public int[] GetRowIndices()
	{
		EncodedBlock block = FindFirst((RecordType)21);
		if (block != null)
		{
			return ((IntArrayValues)block).GetValues();
		}
		// These array getters return null, not an empty array, when the block is missing, so
		// callers must check for null.
		return null;
	}

	public int[] GetColumnIndices()
	{
		EncodedBlock block = FindFirst((RecordType)11);
		if (block != null)
		{
			return ((IntArrayValues)block).GetValues();
		}
		return null;
	}

	public int[] GetMergedRanges()
	{
		EncodedBlock block = FindFirst((RecordType)22);
		if (block != null)
		{
			return ((IntArrayValues)block).GetValues();
		}
		return null;
	}

	public int[] GetSpanIndices()
	{
		EncodedBlock block = FindFirst((RecordType)39);
		if (block != null)
		{
			return ((IntArrayValues)block).GetValues();
		}
		return null;
	}

	public int GetIntValue()
	{
		EncodedBlock block = FindFirst((RecordType)27);
		if (block != null)
		{
			return ((BoolIntValueElement)block).atzi();
		}
		return 0;
	}

	public string GetStringValue()
	{
		EncodedBlock block = FindFirst((RecordType)28);
		if (block != null)
		{
			return ((BoolTextElement)block).bubm();
		}
		return null;
	}

	public bool IsFlagSet()
	{
		FlagRecord2 obj = (FlagRecord2)FindFirst((RecordType)25);
		// Both a missing block and a false flag give false.
		return obj != null && obj.GetFlag();
	}

	public RecordType[] GetPresentKeys()
	{
		// Counts the blocks whose IsExtended2 is true, then reuses hint as the write index. A kind
		// appears once for each such block, so duplicates are possible.
		int hint = 0;
		for (int i = 0; i != items.Length; i++)
		{
			if (items[i].IsExtended2())
			{
				hint++;
			}
		}
		RecordType[] array = new RecordType[hint];
		hint = 0;
		for (int j = 0; j != items.Length; j++)
		{
			if (items[j].IsExtended2())
			{
				array[hint++] = items[j].GetKind();
			}
		}
		return array;
	}

	public PrefixedRecord GetRecordOne()
	{
		EncodedBlock block = FindFirst((RecordType)31);
		if (block != null)
		{
			// Each call builds a new wrapper from the block's two flags and its payload; it never
			// returns the stored block itself.
			return new PrefixedRecord(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public FlagByteString GetRecordTwo()
	{
		EncodedBlock block = FindFirst((RecordType)30);
		if (block != null)
		{
			return new FlagByteString(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public TypedPayload GetRecordThree()
	{
		EncodedBlock block = FindFirst((RecordType)33);
		if (block != null)
		{
			return new TypedPayload(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public ByteBlockRecord2 GetRecordThirtyFive()
	{
		EncodedBlock block = FindFirst((RecordType)35);
		if (block != null)
		{
			return new ByteBlockRecord2(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public ByteBlockRecord2[] GetAllRecordsThirtyFive()
	{
		EncodedBlock[] array = FindAll((RecordType)35);
		ByteBlockRecord2[] array2 = new ByteBlockRecord2[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			EncodedBlock block = array[i];
			array2[i] = new ByteBlockRecord2(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return array2;
	}

	public BoolBytesRecord GetRecordFour()
	{
		EncodedBlock block = FindFirst((RecordType)4);
		if (block != null)
		{
			return new BoolBytesRecord(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public bool IsFlagFourClear()
	{
		BoolBytesRecord record = GetRecordFour();
		// A missing kind-4 record gives true; otherwise the result is whatever ReadFlag returns.
		return record == null || record.ReadFlag();
	}

	public TextPayload GetRecordTwentySix()
	{
		EncodedBlock block = FindFirst((RecordType)26);
		if (block != null)
		{
			return new TextPayload(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public TextPayload[] GetAllRecordsTwentySix()
	{
		EncodedBlock[] array = FindAll((RecordType)26);
		TextPayload[] array2 = new TextPayload[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			EncodedBlock block = array[i];
			array2[i] = new TextPayload(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return array2;
	}

	public NullTerminatedString GetRecordSix()
	{
		EncodedBlock block = FindFirst((RecordType)6);
		if (block != null)
		{
			return new NullTerminatedString(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public NullTerminatedString[] GetAllRecordsSix()
	{
		EncodedBlock[] array = FindAll((RecordType)6);
		NullTerminatedString[] array2 = new NullTerminatedString[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			EncodedBlock block = array[i];
			array2[i] = new NullTerminatedString(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return array2;
	}

	public BoolRecord GetRecordSeven()
	{
		EncodedBlock block = FindFirst((RecordType)7);
		if (block != null)
		{
			return new BoolRecord(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public bool IsFlagSevenClear()
	{
		BoolRecord record = GetRecordSeven();
		// Same rule as for kind 4: an absent kind-7 record gives true.
		return record == null || record.ReadFlag();
	}

	public PrefixedDataRecord[] GetAllRecordsTwelve()
	{
		EncodedBlock[] array = FindAll((RecordType)12);
		PrefixedDataRecord[] array2 = new PrefixedDataRecord[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			EncodedBlock block = array[i];
			array2[i] = new PrefixedDataRecord(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return array2;
	}

	public TextToken GetRecordTwentyNine()
	{
		EncodedBlock block = FindFirst((RecordType)29);
		if (block != null)
		{
			return new TextToken(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public TwoByteValue GetRecordFive()
	{
		EncodedBlock block = FindFirst((RecordType)5);
		if (block != null)
		{
			return new TwoByteValue(block.IsExtended2(), block.IsChecksummed(), block.GetPayload());
		}
		return null;
	}

	public int GetCount()
	{
		// Counts blocks of every kind.
		return items.Length;
	}

	internal EncodedBlock[] GetItemsInternal()
	{
		// Returns the live array, so writes to it change this collection.
		return items;
	}

	public EncodedBlock[] CloneItems()
	{
		// A shallow copy: a new array that refers to the same block objects.
		return (EncodedBlock[])items.Clone();
	}
}
