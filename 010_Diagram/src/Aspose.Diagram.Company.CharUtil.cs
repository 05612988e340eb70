/*
 * Content event record that adds an integer code to the name, kind, index and source held by its
 * base. The static helpers create records with fixed kinds for ranges, strings and numbers.
 */
using System.Diagnostics;
using System.Xml.XPath;

internal sealed class ValueRecord : ContentEventArgs
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int code;

	internal ValueRecord(string name, bool flag, int index, int code, ContentSource source)
		: base(name, (Document2)(flag ? 9 : 10))
	{
		this.SetIndex(index);
		this.SetSource(source);
		this.code = code;
	}

	internal ValueRecord()
	{
	}

	internal ValueRecord(string name, Document2 kind)
		: base(name, kind)
	{
	}

	internal static ValueRecord CreateWithRange(string name, ContentSource source, long start, long end)
	{
		// Ranged records use kind 16 and carry the given start and end offsets.
		ValueRecord record = new ValueRecord(name, (Document2)16);
		record.SetName(name);
		record.SetSource(source);
		record.SetStartOffset(start);
		record.SetEndOffset(end);
		return record;
	}

	internal static ValueRecord CreateString(string name)
	{
		ValueRecord result = new ValueRecord(name, (Document2)8);
		return result;
	}

	internal static ValueRecord CreateNumber(string name)
	{
		ValueRecord result = new ValueRecord(name, (Document2)11);
		return result;
	}

	public int Code()
	{
		return this.code;
	}
}
