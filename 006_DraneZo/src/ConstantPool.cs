/*
 * Interns names into numbered records, collects an output position for each through SetLength,
 * then writes them as a numbered table. Record numbers are list indexes: records and positions
 * grow together, so index i in one matches index i in the other, and index 0 is a placeholder made
 * by the constructor. WriteTable must run before WriteTableOffset, because only WriteTable stores
 * the offset that WriteTableOffset prints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal class ConstantPool
{
	private SettingsStore owner;

	private int generation;

	private int tableOffset;

	protected internal LineWriter output;

	private Dictionary<string, ParsedRecord> recordsByName = new Dictionary<string, ParsedRecord>();

	private List<ParsedRecord> records = new List<ParsedRecord>();

	/// <summary>
	/// Output position per record index; null until SetLength supplies one.
	/// </summary>
	private List<int?> positions = new List<int?>();

	internal ConstantPool(LineWriter writer, SettingsStore store)
	{
		output = writer;
		owner = store;
		// Placeholder record at index 0 with a fixed position, so interned names start at index 1.
		records.Add(new ParsedRecord(StringTable5.Lookup(-845039510), 0, 0));
		positions.Add(new int?(999999));
	}

	public virtual AttributeValue CreateReference(string value)
	{
		return new AttributeValue(value);
	}

	public virtual ParsedRecord Intern(string name)
	{
		if (name == null)
		{
			return null;
		}
		// A repeated name returns its existing record, so each name gets exactly one index.
		ParsedRecord record = (recordsByName.ContainsKey(name) ? recordsByName[name] : null);
		if (record == null)
		{
			// The new index is the current count, e.g. the first name interned after the
			// placeholder gets 1.
			int count = records.Count;
			record = new ParsedRecord(name, count, generation);
			recordsByName[name] = record;
			records.Add(record);
			positions.Add((int?)null);
		}
		return record;
	}

	public virtual ParsedRecord[] Intern(string[] names)
	{
		ParsedRecord[] array = new ParsedRecord[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			array[i] = Intern(names[i]);
		}
		return array;
	}

	/// <summary>
	/// Stores the value WriteTable prints as the position for index; the index must already exist
	/// through Intern.
	/// </summary>
	protected internal virtual void SetLength(int index, int length)
	{
		positions[index] = length;
	}

	protected internal virtual void WriteTable()
	{
		NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).NumberFormat;
		string offsetFormat = StringTable5.Lookup(-845039490);
		string generationFormat = StringTable5.Lookup(-845039603);
		// Remembers where the table starts so WriteTableOffset can print it later.
		tableOffset = output.uJQ9nGyJJlgaPnD();
		output.JMVa4YeXb7ekC(StringTable5.Lookup(-844782785));
		output.b956yzzBe5ISD0hjzTP8rl();
		// Count line: 0 and the total number of indexes, placeholder included.
		output.JMVa4YeXb7ekC(0.ToString() + StringTable5.Lookup(-844756260) + positions.Count.ToString());
		output.b956yzzBe5ISD0hjzTP8rl();
		// Index 0 is written with offset 0 and 65535, not with its stored placeholder position.
		output.JMVa4YeXb7ekC(0.ToString(offsetFormat, numberFormat) + StringTable5.Lookup(-844756260) + 65535.ToString(generationFormat, numberFormat) + StringTable5.Lookup(-845039599));
		for (int i = 1; i < positions.Count; i++)
		{
			int? position = positions[i];
			if (position.HasValue)
			{
				int valueOrDefault = position.GetValueOrDefault();
				output.JMVa4YeXb7ekC(valueOrDefault.ToString(offsetFormat, numberFormat) + StringTable5.Lookup(-844756260) + 0.ToString(generationFormat, numberFormat) + StringTable5.Lookup(-845039578));
			}
			else
			{
				// An index never given a position gets no table line; its label is reported on
				// standard error instead.
				ParsedRecord record = records[i];
				Console.Error.WriteLine(StringTable5.Lookup(-845039573) + record.GetLabel() + StringTable5.Lookup(-845039423));
			}
		}
		output.b956yzzBe5ISD0hjzTP8rl();
	}

	protected internal virtual void WriteReference(string root, string info)
	{
		output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-845086642));
		ScopedLogger logger = new ScopedLogger(this, output);
		// positions includes the index-0 record, so this count matches the table's entry
		// count before root is interned.
		logger.Write(StringTable5.Lookup(-844739591), positions.Count);
		logger.Write(StringTable5.Lookup(-845083264), Intern(root));
		if (info != null)
		{
			logger.Write(StringTable5.Lookup(-845039392), Intern(info));
		}
		logger.Close3();
		output.b956yzzBe5ISD0hjzTP8rl();
	}

	/// <summary>
	/// Prints the offset stored by the last WriteTable call, or 0 if WriteTable has not run.
	/// </summary>
	protected internal virtual void WriteTableOffset()
	{
		output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-845086712));
		output.FYEbHX3IClC51z2t5JWb(tableOffset);
		output.b956yzzBe5ISD0hjzTP8rl();
	}

	public SettingsStore GetOwner()
	{
		return owner;
	}
}
