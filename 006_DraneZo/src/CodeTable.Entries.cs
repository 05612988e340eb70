using System;
using System.Collections.Generic;

internal sealed partial class CodeTable : RecordBase2
{
	private int startIndex;
	private int endIndex;
	private int format;
	private List<sbyte> entries = new List<sbyte>();
	private TableState state;

	/// <summary>
	/// Reads the index range and format, then unpacks one signed entry per index from 16-bit words.
	/// </summary>
	internal override void Read(BinaryInput translator)
	{
		translator.fanu(ezhz);
		startIndex = translator.faol();
		endIndex = translator.faol();
		// Lenient error mode returns early, leaving the table empty and its state unset.
		if (endIndex < startIndex)
		{
			if (ErrorContext.cbjf().cbjh() == ErrorContext.hyl.lbmk)
			{
				return;
			}
			throw ExceptionFactory2.CreateTypedException(typeof(ParseException6), ErrorInfo3.Create(ErrorMessages.cojx, new object[] { startIndex, endIndex }));
		}
		format = translator.faol();
		if (format < 1 || format > 3)
		{
			// Format 32768 carries no packed entries and only marks the table as a variation
			// index.
			if (format == 32768)
			{
				state = TableState.VariationIndex;
				return;
			}
			if (ErrorContext.cbjf().cbjh() == ErrorContext.hyl.lbmk)
			{
				return;
			}
			throw ExceptionFactory2.CreateTypedException(typeof(ParseException6), ErrorInfo3.Create(ErrorMessages.cojy, new object[] { format }));
		}
		// Formats 1, 2 and 3 give 2, 4 and 8 bits per entry, which is 8, 4 and 2 entries per word.
		int bits = (int)Math.Pow(2.0, format);
		int count = endIndex - startIndex + 1;
		int perWord = 16 / bits;
		// Example: format 2 with range 10 to 14 gives 5 entries. One word fills 4 and a second
		// word supplies the last one.
		while (entries.Count < count)
		{
			ushort word = translator.faol();
			if (count > entries.Count + perWord)
			{
				for (int i = 0; i < perWord; i++)
				{
					entries.Add(BitExtractor.gnbe(word, i * bits, bits));
				}
			}
			else
			{
				// Only the needed entries are taken from the last word, so its unused bits are
				// skipped.
				int remaining = count - entries.Count;
				for (int i = 0; i < remaining; i++)
				{
					entries.Add(BitExtractor.gnbe(word, i * bits, bits));
				}
			}
		}
		state = TableState.Deltas;
	}

	/// <summary>
	/// Returns 0 for an index outside the range or for a table not holding deltas.
	/// </summary>
	public sbyte GetEntry(int index)
	{
		if (index >= startIndex)
		{
			if (index <= endIndex && state == TableState.Deltas)
			{
				if (entries.Count == 0)
				{
					return 0;
				}
				return entries[index - FirstIndex()];
			}
		}
		return 0;
	}

	internal CodeTable(long offset)
		: base(offset)
	{
	}

	public int FirstIndex()
	{
		return startIndex;
	}

	public int LastIndex()
	{
		return endIndex;
	}
}
